/*
 * Reads an Excel sheet in which each row gives an employee's internal number, a date, a quantity
 * and an optional half-day period, and registers each valid row as a vacation through
 * logic.Core.CheckVacationsToAddOrEdit. Commit checks each row in a fixed order: integer in column
 * A, employee found, date parsed, quantity parsed, period resolved. A row that fails a check stops
 * there, and its 1-based index goes into the list for that reason. Those lists and the
 * vacation-service errors are then joined into one detail message. BuildTemplateExcelBytes
 * produces the four-column sheet that this parser expects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using Resources = track.resources.Resources;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Portal import of vacation days from Excel. Coluna A: número interno do funcionário; B: data; C: quantidade (1 ou 0,5); D: período (opcional; texto M / T; vazio = manhã para 0,5).
    /// </summary>
    public static class IntegrationVacationsExcelPortalImport
    {
        /// <summary>
        /// Observation text passed with every vacation that Commit creates, so all imported entries
        /// carry the same note.
        /// </summary>
        private const string VacationImportObservation = "Vacation import from Excel";

        public static DataTable LoadPreview(string fullPath)
        {
            return IntegrationExcelDataTableLoader.LoadFirstWorksheet(fullPath);
        }

        /// <summary>True if at least one row has a valid integer employee number in column A (maps to <see cref="EmployeeDto.Number"/>).</summary>
        public static bool HasRowsWithValidEmployeeNumber(DataTable table)
        {
            // A null or empty table returns false before counting, because
            // CountRowsWithValidEmployeeNumber reads table.Rows without a null check.
            if (table == null || table.Rows.Count == 0)
                return false;
            return CountRowsWithValidEmployeeNumber(table) > 0;
        }

        /// <returns>Number of rows successfully imported.</returns>
        /// <param name="detailTitle">Set when there is at least one failure or skip to show after the main message.</param>
        /// <param name="detailText">Detailed lines (rows not imported and reasons).</param>
        public static int Commit(
            ILogicContext logic,
            DataTable dtExcel,
            string portalBaseUrl,
            out string detailTitle,
            out string detailText)
        {
            detailTitle = string.Empty;
            detailText = string.Empty;
            // Both out strings are set before any return, so an early exit always leaves them
            // empty rather than unassigned.
            if (dtExcel == null || dtExcel.Rows.Count == 0)
                return 0;

            // If no row has an integer in column A, for example when the wrong file is chosen, the
            // method returns 0 and leaves the detail text empty.
            if (CountRowsWithValidEmployeeNumber(dtExcel) == 0)
                return 0;

            List<int> rowsEmployeeNotFound = new List<int>();
            List<int> rowsInvalidDate = new List<int>();
            List<int> rowsInvalidQuantity = new List<int>();
            List<int> rowsInvalidPeriod = new List<int>();
            List<string> rowsVacationErrors = new List<string>();
            int importedCount = 0;

            // There is no separate header check: a header row is skipped at the next step because
            // its column A text does not parse as an integer, and such rows are never reported.
            for (int i = 0; i < dtExcel.Rows.Count; i++)
            {
                DataRow row = dtExcel.Rows[i];
                string empCell = GetCellString(row, 0);
                if (!int.TryParse(empCell, out int number))
                    continue;

                // 1-based index within dtExcel; i = 0 is reported as row 1 in the detail message.
                int rowExcel = i + 1;
                // The first employee in the cached AuxiliarTables.Employees list with this Number
                // is used; no other field is compared.
                EmployeeDto employee = logic.AuxiliarTables.Employees.FirstOrDefault(e => e.Number == number);
                if (employee == null)
                {
                    rowsEmployeeNotFound.Add(rowExcel);
                    continue;
                }

                string dateText = GetCellString(row, 1);
                // The current culture is tried first and the invariant culture only if that fails,
                // so day-first text accepted by the local culture takes precedence over the
                // invariant reading.
                if (!DateTime.TryParse(dateText, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date))
                {
                    if (!DateTime.TryParse(dateText, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        rowsInvalidDate.Add(rowExcel);
                        continue;
                    }
                }

                // Only empty or non-numeric text lands here; a number that parses but is neither 1
                // nor 0.5 fails in TryResolveVacationType and is reported as an invalid period.
                if (!TryParseQuantity(GetCellString(row, 2), out double quantity))
                {
                    rowsInvalidQuantity.Add(rowExcel);
                    continue;
                }

                // A table with fewer than four columns yields an empty token, which
                // TryResolveVacationType treats as morning for a half day.
                string periodToken = dtExcel.Columns.Count >= 4 ? GetCellString(row, 3) : string.Empty;
                // errMsg is not used further; a failing row is only recorded by its index in
                // rowsInvalidPeriod.
                if (!TryResolveVacationType(quantity, periodToken, out Guid idTypeVac, out string errMsg))
                {
                    rowsInvalidPeriod.Add(rowExcel);
                    continue;
                }

                // The cell's time of day is dropped, and the vacation spans from midnight to
                // AppConstants.GetEndDay of that same date.
                DateTime startDate = date.Date;
                DateTime endDate = AppConstants.GetEndDay(date.Date);
                Guid idEmployee = employee.IdEmployees;

                ResultDto<List<VacationDto>> result = logic.Core.CheckVacationsToAddOrEdit(
                    null,
                    idEmployee,
                    startDate,
                    endDate,
                    idTypeVac,
                    VacationImportObservation,
                    portalBaseUrl);

                // A null result is handled like a failure; the line has the form "row: message",
                // with the localized generic error text when ErrorMessage is null.
                if (result == null || !result.Success)
                {
                    string msg = result?.ErrorMessage ?? Resources.Localization.Resx.Error;
                    rowsVacationErrors.Add(rowExcel.ToString(CultureInfo.InvariantCulture) + ": " + msg);
                    continue;
                }

                importedCount++;
            }

            // The detail title and text are filled only if some validation list or the vacation
            // error list has entries; a clean run leaves both empty.
            bool sameResult = rowsEmployeeNotFound.Count == 0 && rowsInvalidDate.Count == 0
                && rowsInvalidQuantity.Count == 0 && rowsInvalidPeriod.Count == 0;
            bool hasVacationFailures = rowsVacationErrors.Count > 0;

            if (!sameResult || hasVacationFailures)
            {
                detailTitle = Resources.Localization.Resx.Vacations + " — Excel";
                detailText = BuildDetailMessage(
                    rowsEmployeeNotFound,
                    rowsInvalidDate,
                    rowsInvalidQuantity,
                    rowsInvalidPeriod,
                    rowsVacationErrors);
            }

            // Counts only the rows that CheckVacationsToAddOrEdit accepted.
            return importedCount;
        }

        /// <summary>
        /// Writes a fixed intro line, then one line for each non-empty category with comma-joined
        /// row numbers (rows 3 and 7 give "...: 3, 7"), then each service error line. The trailing
        /// newline is trimmed.
        /// </summary>
        private static string BuildDetailMessage(
            List<int> rowsEmployeeNotFound,
            List<int> rowsInvalidDate,
            List<int> rowsInvalidQuantity,
            List<int> rowsInvalidPeriod,
            List<string> rowsVacationErrors)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Processo concluído, no entanto foram encontrados os seguintes erros:");
            sb.AppendLine();

            if (rowsEmployeeNotFound.Count > 0)
                sb.AppendLine("Linhas com funcionário não encontrado (nº linha): " + string.Join(", ", rowsEmployeeNotFound));

            if (rowsInvalidDate.Count > 0)
                sb.AppendLine("Linhas com data inválida (nº linha): " + string.Join(", ", rowsInvalidDate));

            if (rowsInvalidQuantity.Count > 0)
                sb.AppendLine("Linhas com quantidade inválida — use 1 ou 0,5 (nº linha): " + string.Join(", ", rowsInvalidQuantity));

            if (rowsInvalidPeriod.Count > 0)
                sb.AppendLine("Linhas com período inválido — use M, T ou vazio para meio dia (nº linha): " + string.Join(", ", rowsInvalidPeriod));

            foreach (string line in rowsVacationErrors)
                sb.AppendLine(line);

            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// A row counts when column A parses with int.TryParse in the current culture, the same
        /// test Commit uses to skip rows.
        /// </summary>
        private static int CountRowsWithValidEmployeeNumber(DataTable table)
        {
            int n = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (int.TryParse(GetCellString(table.Rows[i], 0), out _))
                    n++;
            }
            return n;
        }

        /// <summary>
        /// Returns an empty string for a null row, an out-of-range column, or a null or DBNull
        /// cell, so callers never see null.
        /// </summary>
        private static string GetCellString(DataRow row, int columnIndex)
        {
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
                return string.Empty;
            object o = row[columnIndex];
            if (o == null || o == DBNull.Value)
                return string.Empty;
            return o.ToString()?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// Parsing with the invariant culture and NumberStyles.Float accepts "0.5" but rejects
        /// "0,5", since thousands separators are not allowed. The pt-PT fallback then reads "0,5"
        /// as 0.5 with the comma as decimal separator.
        /// </summary>
        private static bool TryParseQuantity(string text, out double quantity)
        {
            quantity = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string t = text.Trim();
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out quantity))
                return true;
            if (double.TryParse(t, NumberStyles.Any, new CultureInfo("pt-PT"), out quantity))
                return true;

            return false;
        }

        private static bool TryResolveVacationType(double quantity, string periodToken, out Guid idTypeVac, out string errorMessage)
        {
            idTypeVac = Guid.Empty;
            errorMessage = string.Empty;

            // A tolerance of 0.0001 absorbs floating-point noise from parsing. A quantity of 1 is
            // always a full day, whatever the period column holds.
            if (Math.Abs(quantity - 1.0) < 0.0001)
            {
                idTypeVac = AppIdentifiers.idVacationsDay;
                return true;
            }

            if (Math.Abs(quantity - 0.5) < 0.0001)
            {
                // Half day: an empty token means morning. The comparison is case-insensitive
                // through ToUpperInvariant, so "t" resolves to afternoon.
                string p = (periodToken ?? string.Empty).Trim();
                if (p.Length == 0)
                {
                    idTypeVac = AppIdentifiers.idVacationsMorning;
                    return true;
                }

                string pu = p.ToUpperInvariant();
                if (pu == "M")
                {
                    idTypeVac = AppIdentifiers.idVacationsMorning;
                    return true;
                }

                if (pu == "T")
                {
                    idTypeVac = AppIdentifiers.idVacationsAfternoon;
                    return true;
                }

                errorMessage = "Invalid period for half day (use M, T or leave empty).";
                return false;
            }

            // Any other quantity, such as 2 or 0.25, returns false and leaves the error message
            // empty.
            return false;
        }

        /// <summary>Modelo Excel: Número Funcionário, Data, Quantidade, Período (opcional: M ou T; vazio = manhã para 0,5).</summary>
        public static byte[] BuildTemplateExcelBytes()
        {
            // Four text columns plus one row of instructions. If the template is imported
            // unchanged, that row is skipped because its column A text is not an integer.
            var dt = new DataTable();
            dt.Columns.Add("Nº Funcionário", typeof(string));
            dt.Columns.Add("Data", typeof(string));
            dt.Columns.Add("Quantidade (1 ou 0,5)", typeof(string));
            dt.Columns.Add("Período (opcional: M ou T; vazio = manhã para 0,5)", typeof(string));

            DataRow r = dt.NewRow();
            r[0] = "Número interno do funcionário (inteiro).";
            r[1] = "Dia de férias (formato de data reconhecido pelo Excel).";
            r[2] = "1 = dia completo; 0,5 ou 0.5 = meio dia (combinar com a coluna Período).";
            r[3] = "Só para quantidade 0,5: M = manhã, T = tarde; vazio = manhã. Ignorada se quantidade = 1.";
            dt.Rows.Add(r);
            return IntegrationExcelTemplateExporter.ToExcelBytes(dt);
        }
    }
}
