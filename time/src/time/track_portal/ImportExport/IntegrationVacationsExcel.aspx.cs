/*
 * Lets a user upload an Excel workbook of vacation days, preview its first sheet in a grid, and
 * import each row as a vacation entry for an employee. The steps run in order across postbacks:
 * the upload saves the file under tempPath and keeps its path in session, Consult reads that file
 * with ExcelDataReader into dtExcel and builds the grid columns, and Import walks dtExcel. Each
 * row carries an employee number (column 0), a date (column 1), a quantity of 1 or 0.5 (column 2)
 * and an optional morning/afternoon period (column 3), which are resolved to a vacation type and
 * passed to Core.CheckVacationsToAddOrEdit. Row failures are grouped by kind and reported together
 * in one warning modal. A template export produces the four expected columns with one row of
 * instructions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using time.track.framework;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using ExcelDataReader;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationVacationsExcel : BasePageExtended
    {
        /// <summary>
        /// Observation text attached to every vacation created by the import.
        /// </summary>
        private const string VacationImportObservation = "Vacation import from Excel";

        /// <summary>
        /// Kept in session because the upload handler and the Consult click run in separate
        /// requests, and Consult needs the path the upload wrote.
        /// </summary>
        public string IntegrationVacationsExcelFileName
        {
            get { return GetSessionValue<string>("IntegrationVacationsExcelFileName"); }
            set { SetSessionValue("IntegrationVacationsExcelFileName", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the page is always allowed by licence; otherwise the licence must have
            // ModuleExportation. The method returns early when access validation fails.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false) ? true : (TimeTrackLogic?.fLicence?.ModuleExportation ?? false))) { return; }

            loadLanguageResources();

            // On the first request the page only audits the view and prepares the temp path; on
            // postbacks and callbacks it rebinds dtExcel so the preview grid stays filled.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ExcelVacations", "");
                UpdateTempPath();
            }
            else
            {
                if (dtExcel != null)
                {
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtExcel;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Excel");
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelMovements");

            PageHeaderLabel.Text = "Excel — " + Resources.Localization.Resx.Vacations;
            ButtonImport.Text = Resources.Localization.Resx.Import;
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Both guards show the same alert; the second one covers a sheet whose rows hold no
            // integer in column 0, such as a header-only file or the unchanged template.
            if (dtExcel == null || dtExcel.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoUsersToImportPlease, "Error");
                return;
            }

            if (CountRowsWithValidEmployeeNumber(dtExcel) == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoUsersToImportPlease, "Error");
                return;
            }

            try
            {
                AppLog.Log.Debug("Process vacations excel file");

                var linesNotFoundEmployees = new List<int>();
                var linesInvalidDates = new List<int>();
                var linesInvalidQuantity = new List<int>();
                var linesInvalidPeriod = new List<int>();
                var otherErrors = new List<string>();

                for (var i = 0; i < dtExcel.Rows.Count; i++)
                {
                    var row = dtExcel.Rows[i];
                    // Rows without an integer employee number are skipped silently and are not
                    // reported as errors; this is how the sheet's header text row is passed over.
                    if (!int.TryParse(GetCellString(row, 0), out var employeeNumber))
                    {
                        continue;
                    }

                    var displayRow = i + 1;
                    var dtEmployee = TimeTrackLogic.DbMethods.GetEmployeeFromNumber(employeeNumber, false);
                    if (dtEmployee == null || dtEmployee.Rows.Count == 0)
                    {
                        AppLog.Log.Debug($"Employee with number {employeeNumber} not found, row: {i}");
                        linesNotFoundEmployees.Add(displayRow);
                        continue;
                    }

                    var dateString = GetCellString(row, 1);
                    // The current culture is tried first and the invariant culture second, so both
                    // day/month/year text under a local culture and ISO-style text are accepted.
                    if (!DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out var vacationDay) &&
                        !DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.None, out vacationDay))
                    {
                        AppLog.Log.Debug($"Cannot parse date {dateString}, row: {i}");
                        linesInvalidDates.Add(displayRow);
                        continue;
                    }

                    if (!TryParseQuantityFromCell(row, 2, out var vacationQuantity))
                    {
                        AppLog.Log.Debug($"Invalid quantity at row: {i}");
                        linesInvalidQuantity.Add(displayRow);
                        continue;
                    }

                    // Only 1 and 0.5 are allowed, within a 0.0001 tolerance: 0.75 is rejected,
                    // while 0.50001 counts as a half day.
                    if (Math.Abs(vacationQuantity - 1d) > 0.0001 && Math.Abs(vacationQuantity - 0.5d) > 0.0001)
                    {
                        AppLog.Log.Debug($"Quantity must be 1 or 0.5, got {vacationQuantity} at row: {i}");
                        linesInvalidQuantity.Add(displayRow);
                        continue;
                    }

                    // Sheets with fewer than four columns give an empty period, which resolves
                    // half days to the morning.
                    var periodToken = dtExcel.Columns.Count >= 4 ? GetVacationPeriodToken(row, 3) : string.Empty;

                    // The error text from the resolver is discarded; the row number is the only
                    // thing reported.
                    if (!TryResolveVacationType(vacationQuantity, periodToken, out var idTypeVac, out _))
                    {
                        linesInvalidPeriod.Add(displayRow);
                        continue;
                    }

                    var vacationInitDate = vacationDay.Date;
                    // The start is midnight of the parsed day; the end comes from
                    // AppConstants.GetEndDay applied to that same day.
                    var vacationEndDate = AppConstants.GetEndDay(vacationDay.Date);
                    // Uses the first row returned for the number; a value that isn't a valid Guid
                    // throws, which the outer catch turns into the generic alert and which stops
                    // the remaining rows.
                    var idEmployee = Guid.Parse(dtEmployee.Rows[0]["idEmployees"].ToString());

                    var result = Core.CheckVacationsToAddOrEdit(null, idEmployee, vacationInitDate, vacationEndDate, idTypeVac,
                            VacationImportObservation, TimeTrackLogic.PortalUrl);
                    // A null result and a result with Success false are both recorded with the row
                    // number and the returned message, or with a generic error text.
                    if (result == null || !result.Success)
                    {
                        var msg = result?.ErrorMessage ?? Resources.Localization.Resx.Error;
                        AppLog.Log.Debug($"Vacation import failed row {i}: {msg}");
                        otherErrors.Add($"{displayRow}: {msg}");
                    }
                }

                // Success is shown only when all five error lists are empty; skipped rows without
                // an employee number never prevent it.
                if (linesNotFoundEmployees.Count == 0 &&
                    linesInvalidDates.Count == 0 &&
                    linesInvalidQuantity.Count == 0 &&
                    linesInvalidPeriod.Count == 0 &&
                    otherErrors.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.ProcessImportCompleted, "Success");
                    return;
                }

                // The report has one line per error kind, each listing its row numbers, followed
                // by one "row: message" line per failed save.
                var message = new StringBuilder();
                message.AppendLine("Processo concluído, no entanto foram encontrados os seguintes erros:");
                message.AppendLine();

                if (linesNotFoundEmployees.Count > 0)
                {
                    message.AppendLine("Linhas com funcionário não encontrado (nº linha): " + string.Join(", ", linesNotFoundEmployees));
                }

                if (linesInvalidDates.Count > 0)
                {
                    message.AppendLine("Linhas com data inválida (nº linha): " + string.Join(", ", linesInvalidDates));
                }

                if (linesInvalidQuantity.Count > 0)
                {
                    message.AppendLine(
                        "Linhas com quantidade inválida — use 1 ou 0,5 (nº linha): " + string.Join(", ", linesInvalidQuantity));
                }

                if (linesInvalidPeriod.Count > 0)
                {
                    message.AppendLine(
                        "Linhas com período inválido — use M, T ou vazio para meio dia (nº linha): " +
                        string.Join(", ", linesInvalidPeriod));
                }

                foreach (var line in otherErrors)
                {
                    message.AppendLine(line);
                }

                // TrimEnd removes the trailing line break left by the last AppendLine.
                ShowAlertModal(Resources.Localization.Resx.Vacations + " — Excel", message.ToString().TrimEnd(), "warning");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error import vacations from excel", ex);
                // Any exception ends the whole loop and shows only a generic import error, with
                // the details going to the log.
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurredImportProcessMakeSure, "Error");
            }
        }

        protected void ASPxButtonExportTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // The columns are strings and mirror the layout Import reads: number, date,
                // quantity, period.
                var table = new DataTable();
                table.Columns.Add("Nº Funcionário", typeof(string));
                table.Columns.Add("Data", typeof(string));
                table.Columns.Add("Quantidade (1 ou 0,5)", typeof(string));
                table.Columns.Add("Período (opcional: M ou T; vazio = manhã para 0,5)", typeof(string));

                // This instruction row has no integer in its first cell, so a template imported as
                // is gets this row skipped rather than reported.
                var row = table.NewRow();
                row[0] = "Número interno do funcionário (inteiro).";
                row[1] = "Dia de férias (formato de data reconhecido pelo Excel).";
                row[2] = "1 = dia completo; 0,5 ou 0.5 = meio dia (combinar com a coluna Período).";
                row[3] = "Só para quantidade 0,5: M = manhã, T = tarde; vazio = manhã. Ignorada se quantidade = 1.";
                table.Rows.Add(row);

                DownloadExcelFile(Resources.Localization.Resx.ExcelFile, table);
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user gets no alert.
                AppLog.Log.Error("Export vacations excel template", ex);
            }
        }

        protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
        {
            // Path.GetFileName drops any client-side directories, so the file always lands
            // directly in tempPath under its own name.
            IntegrationVacationsExcelFileName = tempPath + "\\" + Path.GetFileName(e.UploadedFile.FileName);
            e.UploadedFile.SaveAs(IntegrationVacationsExcelFileName);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // Import is enabled before the file is read, so it stays enabled even when reading
                // fails; the empty-table guards in Import cover that case.
                ButtonImport.Enabled = true;
                AppLog.Log.Debug("Process file: " + IntegrationVacationsExcelFileName);

                // The ".xls" substring check also matches ".xlsx"; CreateReader picks the reader
                // for the actual file format.
                if (!string.IsNullOrEmpty(IntegrationVacationsExcelFileName) && IntegrationVacationsExcelFileName.Contains(".xls"))
                {
                    using (var stream = File.Open(IntegrationVacationsExcelFileName, FileMode.Open, FileAccess.ReadWrite))
                    {
                        using var reader = ExcelReaderFactory.CreateReader(stream);
                        var dataSet = reader.AsDataSet();

                        // A workbook with no sheets returns without replacing the table from an
                        // earlier Consult.
                        if (dataSet.Tables.Count <= 0) { return; }

                        // Only the first sheet is used; any other sheets are ignored.
                        dtExcel = dataSet.Tables[0];

                        // Grid columns are rebuilt for every file; the names Column0, Column1 and
                        // so on match the default column names ExcelDataReader gives when no
                        // header row is configured.
                        ASPxGridView1.Columns.Clear();

                        for (var i = 0; i < dtExcel.Columns.Count; i++)
                        {
                            var dynamicColumn = new DevExpress.Web.GridViewDataColumn
                            {
                                Caption = "Coluna " + i,
                                FieldName = "Column" + i,
                                Visible = true
                            };

                            ASPxGridView1.Columns.Add(dynamicColumn);
                        }

                        ASPxGridView1.Visible = true;
                        ASPxGridView1.DataSource = dtExcel;
                        ASPxGridView1.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors are only logged, leaving the grid and dtExcel as they were.
                AppLog.Log.Error("Error open vacations excel: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Applies the same integer test on column 0 that Import uses to decide which rows to
        /// process.
        /// </summary>
        private static int CountRowsWithValidEmployeeNumber(DataTable table)
        {
            var count = 0;
            for (var i = 0; i < table.Rows.Count; i++)
            {
                if (int.TryParse(GetCellString(table.Rows[i], 0), out _))
                {
                    count++;
                }
            }

            return count;
        }

        private static string GetCellString(DataRow row, int columnIndex)
        {
            // Missing columns, null and DBNull all give an empty string, so the callers' parses
            // fail instead of throwing.
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
            {
                return string.Empty;
            }

            var value = row[columnIndex];
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }

            // Typed cells are turned into text with ToString, which uses the current culture for
            // numbers and dates.
            return value.ToString().Trim();
        }

        /// <summary>
        /// Reads the optional period cell for half-day rows (Excel text may use typographic spaces or full-width letters).
        /// Does not treat M/T as M/T when the same cell clearly holds a date or a bare quantity 0.5/1.
        /// </summary>
        private static string GetVacationPeriodToken(DataRow row, int columnIndex)
        {
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
            {
                return string.Empty;
            }

            var value = row[columnIndex];
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }

            // A typed date or floating-point cell counts as "no period", so it resolves to the
            // morning for a half day.
            if (value is DateTime)
            {
                return string.Empty;
            }

            if (value is double || value is float || value is decimal)
            {
                return string.Empty;
            }

            // Integer cells fall through as text: an int 1 becomes "1", which NormalizePeriodText
            // recognises as a quantity and turns into an empty token.
            return NormalizePeriodText(value.ToString());
        }

        /// <summary>
        /// Returns "M", "T" or empty for recognised input; anything else comes back as the cleaned
        /// text, which TryResolveVacationType rejects as a period.
        /// </summary>
        private static string NormalizePeriodText(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                return string.Empty;
            }

            // A leading apostrophe, which Excel uses to force a cell to text, is removed before
            // the content is examined.
            var t = raw.Trim().TrimStart('\'');
            // Zero-width spaces and byte-order marks are removed so that a cell that only looks
            // like "M" still compares equal to it.
            t = t.Replace("\u200B", string.Empty).Replace("\uFEFF", string.Empty).Trim();
            if (t.Length == 0)
            {
                return string.Empty;
            }

            try
            {
                // Compatibility normalisation folds forms such as full-width letters into plain
                // ASCII before the letter checks run.
                t = t.Normalize(NormalizationForm.FormKC);
            }
            catch
            {
                // Ignore normalization failures on unusual input
            }

            // Half-day quantity in text form — never M/T
            if (TryParseQuantity(t, out var q) && (Math.Abs(q - 0.5) < 0.0001 || Math.Abs(q - 1d) < 0.0001))
            {
                return string.Empty;
            }

            // Whole date text (locale or ISO) must not be mistaken for M/T tokens
            if (t.Length >= 6 && (t.Contains("/") || t.Contains("-")))
            {
                if (DateTime.TryParse(t, CultureInfo.CurrentCulture, DateTimeStyles.None, out _) ||
                    DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                {
                    return string.Empty;
                }
            }

            t = t.Replace("Ｍ", "M").Replace("Ｔ", "T");
            var upper = t.ToUpperInvariant();
            // Upper-casing first lets "m", "manhã" and "Manha" all match the "M" checks, and
            // "tarde" match the "T" check.
            if (upper == "M" || upper.StartsWith("MANH", StringComparison.OrdinalIgnoreCase))
            {
                return "M";
            }

            if (upper == "T" || upper.StartsWith("TARDE", StringComparison.OrdinalIgnoreCase))
            {
                return "T";
            }

            // Single letter only (common when column is a flag), not dates/times embedded in longer strings
            if (t.Length == 1)
            {
                var c = char.ToUpperInvariant(t[0]);
                if (c == 'M')
                {
                    return "M";
                }

                if (c == 'T')
                {
                    return "T";
                }
            }

            // Short tokens like "1 M" or ": M": an M or T not adjacent to other letters
            if (t.Length <= 8)
            {
                // Returns the first M or T that has no letter on either side. "1 M" gives "M"
                // because the neighbour is a space, while "Tm" finds no such letter and is
                // returned unchanged. Text longer than eight characters skips this scan.
                for (var idx = 0; idx < t.Length; idx++)
                {
                    var c = char.ToUpperInvariant(t[idx]);
                    if (c != 'M' && c != 'T')
                    {
                        continue;
                    }

                    var prevBad = idx > 0 && char.IsLetter(t[idx - 1]);
                    var nextBad = idx < t.Length - 1 && char.IsLetter(t[idx + 1]);
                    if (!prevBad && !nextBad)
                    {
                        return c.ToString();
                    }
                }
            }

            return t;
        }

        /// <summary>
        /// Typed numeric cells are taken directly. Anything else is parsed as text, first formatted
        /// with the current culture and then with the invariant culture.
        /// </summary>
        private static bool TryParseQuantityFromCell(DataRow row, int columnIndex, out double quantity)
        {
            quantity = 0;
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
            {
                return false;
            }

            var value = row[columnIndex];
            if (value == null || value == DBNull.Value)
            {
                return false;
            }

            if (value is double d)
            {
                quantity = d;
                return true;
            }

            if (value is float f)
            {
                quantity = f;
                return true;
            }

            if (value is decimal dec)
            {
                quantity = (double)dec;
                return true;
            }

            if (value is int i)
            {
                quantity = i;
                return true;
            }

            if (value is long l)
            {
                quantity = l;
                return true;
            }

            if (value is short s)
            {
                quantity = s;
                return true;
            }

            // The invariant fallback helps when a typed value's current-culture text cannot be
            // parsed by any of the text rules.
            return TryParseQuantity(Convert.ToString(value, CultureInfo.CurrentCulture), out quantity) ||
                   TryParseQuantity(Convert.ToString(value, CultureInfo.InvariantCulture), out quantity);
        }

        /// <summary>
        /// Parsers are tried in order: invariant with Float ("0.5"), pt-PT ("0,5"), the current
        /// culture, and finally a comma-to-dot swap. Because Float allows no thousands separator,
        /// "0,5" fails the first parse and is read as 0.5 by pt-PT.
        /// </summary>
        private static bool TryParseQuantity(string text, out double quantity)
        {
            quantity = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            var trimmed = text.Trim();
            if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out quantity))
            {
                return true;
            }

            // A new culture object is created on every call; it is used only for this parse.
            var portugueseCulture = new CultureInfo("pt-PT");
            if (double.TryParse(trimmed, NumberStyles.Any, portugueseCulture, out quantity))
            {
                return true;
            }

            if (double.TryParse(trimmed, NumberStyles.Any, CultureInfo.CurrentCulture, out quantity))
            {
                return true;
            }

            // The last resort handles text with exactly one comma and no dot, e.g. "0,5" becomes
            // "0.5" and is parsed with the invariant culture.
            if (trimmed.Contains(",") && !trimmed.Contains(".") && trimmed.IndexOf(',') == trimmed.LastIndexOf(','))
            {
                if (double.TryParse(trimmed.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out quantity))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A quantity of 1 always gives the full-day type and ignores the period. For 0.5, an empty
        /// or "M" period gives morning, "T" gives afternoon, and any other period fails with a
        /// message. Any other quantity fails without a message.
        /// </summary>
        private static bool TryResolveVacationType(double quantity, string periodToken, out Guid idTypeVac, out string errorMessage)
        {
            idTypeVac = Guid.Empty;
            errorMessage = null;

            if (Math.Abs(quantity - 1d) < 0.0001)
            {
                idTypeVac = AppIdentifiers.idVacationsDay;
                return true;
            }

            if (Math.Abs(quantity - 0.5d) < 0.0001)
            {
                // Normalising again leaves "M", "T" and empty unchanged, so tokens from
                // GetVacationPeriodToken resolve the same way as raw text.
                var p = NormalizePeriodText(periodToken ?? string.Empty);
                if (p.Length == 0)
                {
                    idTypeVac = AppIdentifiers.idVacationsMorning;
                    return true;
                }

                if (p == "M")
                {
                    idTypeVac = AppIdentifiers.idVacationsMorning;
                    return true;
                }

                if (p == "T")
                {
                    idTypeVac = AppIdentifiers.idVacationsAfternoon;
                    return true;
                }

                errorMessage = "Invalid period for half day (use M, T or leave empty).";
                return false;
            }

            return false;
        }
    }
}
