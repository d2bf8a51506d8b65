/*
 * Lets a user upload an Excel workbook with a WBS sheet, preview its rows, and export a copy whose
 * time-log column holds minutes logged against the selected tasks. An upload stores the file path
 * in session and clears any old preview. Consult parses the first worksheet into a three-column
 * preview table kept in session and, when tasks are selected and the report has rows, replaces the
 * sheet's minutes with report minutes. Export needs that preview and the uploaded file, reads the
 * workbook again and overwrites the time-log cells. Both paths match codes to tasks by Code or
 * CodeAuxiliar, and sum minutes for codes that have child codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using Localization = track.resources.Resources.Localization.Resx;
using ClosedXML.Excel;

namespace time.track_portal.ImportExport
{
    /// <summary>
    /// Exports wbs + time_log (minutes) to Excel; code matching accepts TaskManagement.Code or CodeAuxiliar (WBS).
    /// </summary>
    public class WbsTimeLogExport : BasePageExtended
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
        protected global::DevExpress.Web.ASPxButton ButtonExport;
        protected global::DevExpress.Web.ASPxGridView ASPxGridViewPreview;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelTasks;
        /// <summary>
        /// Supplies the task ids that drive both the report and the task lookup in Consult and
        /// Export.
        /// </summary>
        protected global::SelectionTree SelectionTree;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected global::DevExpress.Web.ASPxLabel ASPxLabelUpload;
        protected global::DevExpress.Web.ASPxUploadControl UploadControl;

        /// <summary>
        /// Kept in session so it survives postbacks; Consult, Export and the button state all
        /// re-check File.Exists, so a path whose file is gone counts as no upload.
        /// </summary>
        public string WbsTimeLogUploadPath
        {
            get { return GetSessionValue<string>("WbsTimeLogUploadPath"); }
            set { SetSessionValue("WbsTimeLogUploadPath", value); }
        }

        /// <summary>Rows shown in the preview grid after Consult / after upload; export uses the same data.</summary>
        private DataTable WbsTimeLogExportPreviewDataTable
        {
            // Set to null by a new upload and by most failing Consult branches (not the date
            // check), so the grid and Export button follow a preview built from the current file.
            get { return GetSessionValue<DataTable>("WbsTimeLogExportPreviewDt"); }
            set { SetSessionValue("WbsTimeLogExportPreviewDt", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // When ValidateUserAccess returns false, or task management isn't licensed, the page
            // stops here before any label, date or grid is set up.
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)))
                return;

            if (TimeTrackLogic?.fLicence?.ModuleTaskManagement != true)
                return;

            LoadLanguageResources();

            // One-time setup on the first GET; later postbacks keep the dates the user has edited
            // instead of reloading the stored filters.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("WbsTimeLogExport", "");
                UpdateTempPath();
                ConfigureGridResources(ASPxGridViewPreview);
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            }

            // Runs on every request so the button state and grid follow the session values;
            // Consult repeats both calls in its finally block after it changes the preview.
            RefreshWbsTimeLogPreviewUi();
            BindWbsTimeLogPreviewGridFromSession();
        }

        /// <summary>
        /// Called on every load, not only the first, so texts and grid captions are assigned again
        /// on each request.
        /// </summary>
        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.ImportExport, Localization.WbsTimeLogExportBreadcrumbSub);
            SetActiveMenuItems("ParentImportExport", "ParentImportExport");

            PageHeaderLabel.Text = Localization.WbsTimeLogExportPageTitle;
            ButtonExport.Text = Localization.ExportExcel;
            ASPxLabelTasks.Text = Localization.Tasks + ":";
            ASPxLabelStartDate.Text = Localization.StartDate + ":";
            ASPxLabelEndDate.Text = Localization.EndDate + ":";
            ASPxLabelUpload.Text = Localization.WbsTimeLogExportWbsFileLabel;
            UploadControl.BrowseButton.Text = Localization.WbsTimeLogExportBrowseWbsFile;
            ASPxButtonConsult.Text = Localization.Consult;
            ConfigureWbsTimeLogPreviewGridCaptions();
        }

        /// <summary>Preserve employee filter dates after Consult or Export.</summary>
        private void PersistEmployeeDateFilters()
        {
            // Without employee details nothing is stored, but Consult and Export still go on using
            // the editor values.
            if (TimeTrackLogic?.Logic?.EmployeeDetails == null)
                return;
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
        }

        private void ConfigureWbsTimeLogPreviewGridCaptions()
        {
            // The pattern match leaves a caption unchanged when no column has that field name or
            // the column isn't a data column.
            if (ASPxGridViewPreview.Columns["wbs"] is GridViewDataColumn cWbs)
                cWbs.Caption = Localization.WbsProjectImportGridWbs;
            if (ASPxGridViewPreview.Columns["taskTitle"] is GridViewDataColumn cTitle)
                cTitle.Caption = Localization.WbsTimeLogExportPreviewColumnTaskTitle;
            if (ASPxGridViewPreview.Columns["timeLogMinutes"] is GridViewDataColumn cMin)
                cMin.Caption = Localization.WbsTimeLogExportPreviewColumnTimeLog;
        }

        private void RefreshWbsTimeLogPreviewUi()
        {
            // Export is enabled only when the uploaded file still exists and a non-empty preview
            // is stored; the grid is hidden whenever the preview is empty.
            bool uploadOk = !string.IsNullOrEmpty(WbsTimeLogUploadPath) && File.Exists(WbsTimeLogUploadPath);
            bool hasPreview = WbsTimeLogExportPreviewDataTable != null && WbsTimeLogExportPreviewDataTable.Rows.Count > 0;

            ButtonExport.Enabled = uploadOk && hasPreview;
            ASPxGridViewPreview.Visible = hasPreview;
        }

        private void BindWbsTimeLogPreviewGridFromSession()
        {
            // With no preview the grid keeps its old binding, but RefreshWbsTimeLogPreviewUi has
            // already hidden it.
            if (WbsTimeLogExportPreviewDataTable == null || WbsTimeLogExportPreviewDataTable.Rows.Count == 0)
                return;
            ASPxGridViewPreview.DataSource = WbsTimeLogExportPreviewDataTable;
            ASPxGridViewPreview.DataBind();
        }

        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // This page calls UpdateTempPath only on the first load, so when tempPath is empty at
            // this point it is filled before the target path is built.
            if (string.IsNullOrEmpty(tempPath))
                UpdateTempPath();

            // A new file invalidates the old preview, so a new Consult is needed before Export can
            // be enabled.
            WbsTimeLogExportPreviewDataTable = null;

            // Path.GetFileName drops any directory part of the client file name, so the file is
            // placed directly in tempPath.
            string uploadFileName = Path.GetFileName(e.UploadedFile.FileName);
            WbsTimeLogUploadPath = Path.Combine(tempPath, uploadFileName);
            e.UploadedFile.SaveAs(WbsTimeLogUploadPath);
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            try
            {
                // The date check comes first and returns without clearing the stored preview.
                if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
                {
                    ShowAlertBox(Localization.TheStartDateMayNotExceedTheEndDate, "Error");
                    return;
                }

                // Dates are saved even when the upload check below fails.
                PersistEmployeeDateFilters();

                if (string.IsNullOrEmpty(WbsTimeLogUploadPath) || !File.Exists(WbsTimeLogUploadPath))
                {
                    WbsTimeLogExportPreviewDataTable = null;
                    ShowAlertBox(Localization.WbsExportUploadWbsFileBeforeExport, "Warning");
                    return;
                }

                // A null result means the header row wasn't found; an empty table means no row had
                // a valid numeric code.
                DataTable preview = BuildWbsTimeLogPreviewDataTable(WbsTimeLogUploadPath);
                if (preview == null)
                {
                    WbsTimeLogExportPreviewDataTable = null;
                    ShowAlertBox(Localization.WbsTimeLogExportColumnsNotFound, "Error");
                    return;
                }

                if (preview.Rows.Count == 0)
                {
                    WbsTimeLogExportPreviewDataTable = null;
                    ShowAlertBox(Localization.WbsTimeLogExportPreviewNoValidWbsRows, "Warning");
                    return;
                }

                // Without a selection or report service, the preview keeps the minutes read from
                // the sheet's own time-log column; otherwise the report values replace them.
                List<Guid> selectedIds = SelectionTree.GetSelectedNodes(TreeChildType.Task);
                if (selectedIds != null && selectedIds.Count > 0 && ReportsManager?.TaskManagement != null)
                {
                    TaskManagementReportViewModel report = ReportsManager.TaskManagement.GetTaskManagementReport(
                        selectedIds,
                        ASPxDateEditStartDate.Date.Date,
                        AppConstants.GetEndDay(ASPxDateEditEndDate.Date));

                    if (report?.TaskManagement != null && report.TaskManagement.Count > 0)
                    {
                        // TotalMinutes turns effective time into minutes, e.g. 1 h 30 min gives
                        // 90; a duplicate IdTaskManagement would throw, which the catch below
                        // turns into the failure alert.
                        Dictionary<Guid, double> idToMinutes = report.TaskManagement.ToDictionary(
                            x => x.IdTaskManagement,
                            x => x.TotalEfectiveHours.TotalMinutes);

                        // Tasks are ordered by Name, and that order decides which task a leaf code
                        // takes when several tasks share the same code.
                        List<TaskManagementDto> tasksInScope = TimeTrackLogic.Logic.CrudService
                            .GetByFilter<TaskManagementDto>(
                                CrudFilter.In("IdTaskManagement", selectedIds),
                                CrudOrderBy.Ascending("Name"))
                            .ToList();

                        ApplyReportMinutesToPreviewDataTable(preview, tasksInScope, idToMinutes);
                    }
                }

                WbsTimeLogExportPreviewDataTable = preview;
                ShowAlertBox(Localization.WbsTimeLogExportFilePreviewReady, "Success");
            }
            catch (Exception ex)
            {
                WbsTimeLogExportPreviewDataTable = null;
                AppLog.Log.Error("WbsTimeLogExport preview failed.", ex);
                ShowAlertBox(Localization.WbsExportExcelGenerationFailed, "Error");
            }
            finally
            {
                // Also runs after the early returns, so the grid and button always match what was
                // stored above.
                RefreshWbsTimeLogPreviewUi();
                BindWbsTimeLogPreviewGridFromSession();
            }
        }

        protected void ButtonExport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Localization.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            PersistEmployeeDateFilters();

            // The preview only gates the export here; the values written come from reading the
            // uploaded workbook again, not from this table.
            if (WbsTimeLogExportPreviewDataTable == null || WbsTimeLogExportPreviewDataTable.Rows.Count == 0)
            {
                ShowAlertBox(Localization.WbsTimeLogExportPreviewBeforeExport, "Warning");
                return;
            }

            if (string.IsNullOrEmpty(WbsTimeLogUploadPath) || !File.Exists(WbsTimeLogUploadPath))
            {
                ShowAlertBox(Localization.WbsExportUploadWbsFileBeforeExport, "Warning");
                return;
            }

            // Unlike Consult, Export requires a task selection and the report service, and stops
            // with an info alert when the report has no rows.
            List<Guid> selectedIds = SelectionTree.GetSelectedNodes(TreeChildType.Task);
            if (selectedIds == null || selectedIds.Count == 0)
            {
                ShowAlertBox(Localization.WbsExportSelectAtLeastOneTask, "Warning");
                return;
            }

            if (ReportsManager?.TaskManagement == null)
            {
                AppLog.Log.Error("WbsTimeLogExport: ReportsManager.TaskManagement is null.", null);
                ShowAlertBox(Localization.WbsExportReportServiceUnavailable, "Error");
                return;
            }

            TaskManagementReportViewModel report = ReportsManager.TaskManagement.GetTaskManagementReport(
                selectedIds,
                ASPxDateEditStartDate.Date.Date,
                AppConstants.GetEndDay(ASPxDateEditEndDate.Date));

            if (report?.TaskManagement == null || report.TaskManagement.Count == 0)
            {
                ShowAlertBox(Localization.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            Dictionary<Guid, double> idToTimeLogMinutes = report.TaskManagement.ToDictionary(
                x => x.IdTaskManagement,
                x => x.TotalEfectiveHours.TotalMinutes);

            List<TaskManagementDto> tasksInScope = TimeTrackLogic.Logic.CrudService
                .GetByFilter<TaskManagementDto>(
                    CrudFilter.In("IdTaskManagement", selectedIds),
                    CrudOrderBy.Ascending("Name"))
                .ToList();

            try
            {
                // Changes are saved under a new name in SaveWorkbookAndOpen, so the uploaded file
                // itself is not rewritten.
                using (var wb = new XLWorkbook(WbsTimeLogUploadPath))
                {
                    IXLWorksheet ws = wb.Worksheet(1);
                    // Only the header row, WBS column and time-log column are needed here; the
                    // title column is discarded.
                    if (!TryFindWbsExportSheetColumns(ws, out int headerRow, out int colWbs, out _, out int colTimeLog))
                    {
                        ShowAlertBox(Localization.WbsTimeLogExportColumnsNotFound, "Error");
                        return;
                    }

                    // Built from every non-empty code, valid or not, and used to decide which rows
                    // are internal.
                    HashSet<string> allWbs = CollectWbsFromSheet(ws, headerRow, colWbs);
                    FillTimeLogColumn(ws, headerRow, colWbs, colTimeLog, allWbs, tasksInScope, idToTimeLogMinutes);
                    SaveWorkbookAndOpen(wb, "WbsTimeLog");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("WbsTimeLogExport failed.", ex);
                ShowAlertBox(Localization.WbsExportExcelGenerationFailed, "Error");
            }
        }

        private void SaveWorkbookAndOpen(XLWorkbook wb, string baseName)
        {
            // Spaces become underscores and a local timestamp to the second is appended, so each
            // export gets its own file in ExcelPath.
            string nameClean = baseName.Replace(" ", "_");
            string fileOut = Path.Combine(TimeTrackLogic.ExcelPath, $"{nameClean}_{DateTime.Now:yyyy-MM-dd_HHmmss}.xlsx");
            wb.SaveAs(fileOut);

            if (File.Exists(fileOut))
            {
                // The URL appends the file name to ExcelUrl, which must therefore point at the
                // ExcelPath folder; the script opens it in a new window after the postback, and
                // only when the saved file exists.
                string url = TimeTrackLogic.ExcelUrl + Path.GetFileName(fileOut);
                ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindowWbsTime", "window.open('" + url + "','_blank');", true);
            }
        }

        /// <summary>Same column layout as export: WBS, spacer(s), title(s), then time log.</summary>
        private static DataTable BuildWbsTimeLogPreviewDataTable(string path)
        {
            // Minutes are held as display text, so the grid can show the sheet's own cell text or
            // values formatted by FormatMinutesForPreview.
            var dt = new DataTable();
            dt.Columns.Add("wbs", typeof(string));
            dt.Columns.Add("taskTitle", typeof(string));
            dt.Columns.Add("timeLogMinutes", typeof(string));

            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet(1);
                if (!TryFindWbsExportSheetColumns(ws, out int headerRow, out int colWbs, out int colTitleFirst, out int colTimeLog))
                    return null;

                // Titles are read from the title column up to the column before time log; e.g. WBS
                // in column 1, title in 3 and time log in 6 scans columns 3 to 5. If time log sits
                // left of the title, only the title column is read.
                int colTitleEnd = Math.Max(colTitleFirst, colTimeLog - 1);
                // On an empty sheet LastRowUsed is null, lastRow becomes headerRow and the loop
                // does not run.
                int lastRow = ws.LastRowUsed()?.RowNumber() ?? headerRow;

                for (int r = headerRow + 1; r <= lastRow; r++)
                {
                    IXLRow row = ws.Row(r);
                    string wbs = GetCellText(row.Cell(colWbs)).Trim();
                    // Blank and non-numeric codes are skipped, so only rows with codes such as 1
                    // or 1.2.3 reach the preview.
                    if (string.IsNullOrEmpty(wbs) || !IsValidNumericWbsCode(wbs))
                        continue;

                    // Returns the first non-empty cell in the title range that isn't the code
                    // itself; e.g. cells "", "1.2", "Design" for code 1.2 give "Design".
                    string taskTitle = ReadPreviewTaskTitle(ws, r, colWbs, colTitleFirst, colTitleEnd, wbs);
                    string minutesDisplay = FormatTimeLogCellDisplay(row.Cell(colTimeLog));

                    dt.Rows.Add(wbs, taskTitle, minutesDisplay);
                }
            }

            return dt;
        }

        private static string ReadPreviewTaskTitle(IXLWorksheet ws, int row, int colWbs, int colTitleFirst, int colTitleEnd, string wbsNormalized)
        {
            for (int c = colTitleFirst; c <= colTitleEnd; c++)
            {
                string t = GetCellText(ws.Row(row).Cell(c)).Trim();
                if (string.IsNullOrEmpty(t))
                    continue;
                if (!string.Equals(t, wbsNormalized, StringComparison.OrdinalIgnoreCase))
                    return t;
            }

            return string.Empty;
        }

        private static string FormatTimeLogCellDisplay(IXLCell cell)
        {
            // Differs from GetCellText only for text cells, which go through ToString; numbers
            // within 1e-9 of an integer print without decimals, so 90.0000000001 gives "90" and
            // 90.5 gives "90.5".
            if (cell.IsEmpty())
                return string.Empty;
            XLCellValue v = cell.Value;
            if (v.IsBlank)
                return string.Empty;
            if (v.IsNumber)
            {
                double n = v.GetNumber();
                if (double.IsNaN(n) || double.IsInfinity(n))
                    return string.Empty;
                if (Math.Abs(n - Math.Round(n)) < 1e-9)
                    return Math.Round(n).ToString("0", CultureInfo.InvariantCulture);
                return n.ToString("G", CultureInfo.InvariantCulture);
            }

            return v.ToString().Trim();
        }

        /// <summary>
        /// A code typed as a number reads as plain digits (3 gives "3"), but a numeric 1.10 is
        /// stored as 1.1 and reads "1.1".
        /// </summary>
        private static string GetCellText(IXLCell cell)
        {
            if (cell.IsEmpty())
                return string.Empty;
            XLCellValue v = cell.Value;
            if (v.IsBlank)
                return string.Empty;
            if (v.IsText)
                return (v.GetText() ?? string.Empty).Trim();
            if (v.IsNumber)
            {
                double n = v.GetNumber();
                if (double.IsNaN(n) || double.IsInfinity(n))
                    return string.Empty;
                if (Math.Abs(n - Math.Round(n)) < 1e-9)
                    return Math.Round(n).ToString("0", CultureInfo.InvariantCulture);
                return n.ToString("G", CultureInfo.InvariantCulture);
            }

            return v.ToString().Trim();
        }

        /// <summary>WBS codes from Work Breakdown Structure : non-empty, digits and dots only (e.g. 1, 1.2, 1.2.3).</summary>
        private static bool IsValidNumericWbsCode(string wbs)
        {
            // At most 80 characters, no leading or trailing dot, and every segment made of digits:
            // "1.2.3" passes, "1..2" fails on the empty segment, "1.a" fails on the letter.
            if (string.IsNullOrWhiteSpace(wbs) || wbs.Length > 80)
                return false;
            if (wbs[0] == '.' || wbs[wbs.Length - 1] == '.')
                return false;
            foreach (string segment in wbs.Split('.'))
            {
                if (segment.Length == 0)
                    return false;
                foreach (char c in segment)
                {
                    if (!char.IsDigit(c))
                        return false;
                }
            }

            return true;
        }

        /// <summary>Header row with WBS Number, then title columns, then time log column. Title may use multiple columns (e.g. merged cells).</summary>
        private static bool TryFindWbsExportSheetColumns(IXLWorksheet ws, out int headerRow, out int colWbs, out int colTitle, out int colTimeLog)
        {
            headerRow = -1;
            colWbs = colTimeLog = colTitle = -1;

            // The header search covers at most the first 80 rows and 50 columns; a header placed
            // beyond that is not found.
            int maxRow = Math.Min(ws.LastRowUsed()?.RowNumber() ?? 1, 80);
            int maxCol = Math.Min(ws.LastColumnUsed()?.ColumnNumber() ?? 1, 50);

            for (int r = 1; r <= maxRow; r++)
            {
                for (int c = 1; c <= maxCol; c++)
                {
                    // The first "WBS Number" cell in row order fixes the header row, and only that
                    // row is searched for the other headers.
                    if (!string.Equals(ws.Row(r).Cell(c).GetString().Trim(), "WBS Number", StringComparison.OrdinalIgnoreCase))
                        continue;

                    headerRow = r;
                    colWbs = c;
                    for (int c2 = 1; c2 <= maxCol; c2++)
                    {
                        string h = ws.Row(r).Cell(c2).GetString().Trim();
                        // Later matches overwrite earlier ones, so the rightmost header containing
                        // "Time log" and the rightmost one starting with "Task name" win;
                        // StartsWith already covers both Equals checks.
                        if (h.IndexOf("Time log", StringComparison.OrdinalIgnoreCase) >= 0)
                            colTimeLog = c2;
                        if (h.Equals("Task name / Title", StringComparison.OrdinalIgnoreCase)
                            || h.Equals("Task name", StringComparison.OrdinalIgnoreCase)
                            || h.StartsWith("Task name", StringComparison.OrdinalIgnoreCase))
                            colTitle = c2;
                    }

                    // Without a time-log column the search fails; a missing title column falls
                    // back to the column right after WBS.
                    if (colTimeLog <= 0)
                        return false;
                    if (colTitle < 0)
                        colTitle = colWbs + 1;
                    return true;
                }
            }

            return false;
        }

        private static HashSet<string> CollectWbsFromSheet(IXLWorksheet ws, int headerRow, int colWbs)
        {
            // Case-insensitive and holding every non-empty code, including ones
            // IsValidNumericWbsCode would reject.
            var all = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int lastRow = ws.LastRowUsed()?.RowNumber() ?? headerRow;
            for (int r = headerRow + 1; r <= lastRow; r++)
            {
                string wbs = ws.Row(r).Cell(colWbs).GetString().Trim();
                if (!string.IsNullOrEmpty(wbs))
                    all.Add(wbs);
            }

            return all;
        }

        private static void FillTimeLogColumn(
            IXLWorksheet ws,
            int headerRow,
            int colWbs,
            int colTimeLog,
            HashSet<string> allWbs,
            List<TaskManagementDto> tasksInScope,
            Dictionary<Guid, double> idToMinutes)
        {
            int lastRow = ws.LastRowUsed()?.RowNumber() ?? headerRow;
            // The sheet is read again here instead of reusing the preview table; rows with
            // non-numeric codes are skipped, as the preview skips them.
            for (int r = headerRow + 1; r <= lastRow; r++)
            {
                string wbs = ws.Row(r).Cell(colWbs).GetString().Trim();
                if (string.IsNullOrEmpty(wbs) || !IsValidNumericWbsCode(wbs))
                    continue;

                // A code is internal when another code starts with it plus a dot; with codes 1,
                // 1.1 and 10, "1" is internal because of 1.1, while "10" is not, since the dot
                // keeps "1" from matching "10".
                bool isInternal = allWbs.Any(x =>
                    !string.Equals(x, wbs, StringComparison.OrdinalIgnoreCase)
                    && x.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase));

                // Every row with a valid code is written a number, 0 when nothing matches.
                double minutes = GetMinutesForWbs(wbs, isInternal, tasksInScope, idToMinutes);
                // Every row with a valid code is overwritten with a number, 0 when nothing
                // matches, so old values in the time-log column of those rows never survive the
                // export.
                ws.Row(r).Cell(colTimeLog).Value = minutes;
            }
        }

        /// <summary>Leaf uses first task matching Code or CodeAuxiliar; internal sums all in-scope tasks whose normalized WBS is under the parent.</summary>
        private static double GetMinutesForWbs(string wbs, bool isInternal, List<TaskManagementDto> tasksInScope, Dictionary<Guid, double> idToMinutes)
        {
            if (!isInternal)
            {
                // A leaf takes the first matching task in Name order; a task with no report entry
                // gives 0, since TryGetValue leaves the default.
                TaskManagementDto leaf = tasksInScope.FirstOrDefault(t => TaskMatchesWbsKey(t, wbs));
                if (leaf == null)
                    return 0;
                idToMinutes.TryGetValue(leaf.IdTaskManagement, out double leafMin);
                return leafMin;
            }

            // Sums every in-scope task whose key starts with the code plus a dot, at any depth,
            // and excludes a task whose key equals the code; e.g. tasks 1 = 10, 1.1 = 30 and 1.2.1
            // = 45 give row 1 a total of 75. Only the key from GetTaskWbsKey is compared here,
            // while leaf matching checks both codes.
            double total = 0;
            foreach (TaskManagementDto t in tasksInScope)
            {
                string key = GetTaskWbsKey(t);
                if (string.IsNullOrEmpty(key))
                    continue;
                if (key.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase) && idToMinutes.TryGetValue(t.IdTaskManagement, out double m))
                    total += m;
            }

            return total;
        }

        /// <summary>Updates only existing rows (wbs + timeLogMinutes). Internal wbs = prefix match among rows in this preview.</summary>
        private static void ApplyReportMinutesToPreviewDataTable(
            DataTable preview,
            List<TaskManagementDto> tasksInScope,
            Dictionary<Guid, double> idToMinutes)
        {
            if (preview == null || preview.Rows.Count == 0 || tasksInScope == null || tasksInScope.Count == 0)
                return;

            var allWbs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow dr in preview.Rows)
            {
                // Preview rows already hold only valid codes, so this set contains only valid
                // ones, unlike the export set, which also holds non-empty invalid codes.
                string w = dr["wbs"]?.ToString()?.Trim();
                if (!string.IsNullOrEmpty(w))
                    allWbs.Add(w);
            }

            foreach (DataRow dr in preview.Rows)
            {
                string wbs = dr["wbs"]?.ToString()?.Trim();
                if (string.IsNullOrEmpty(wbs))
                    continue;

                bool isInternal = allWbs.Any(x =>
                    !string.Equals(x, wbs, StringComparison.OrdinalIgnoreCase)
                    && x.StartsWith(wbs + ".", StringComparison.OrdinalIgnoreCase));

                double minutes = GetMinutesForWbs(wbs, isInternal, tasksInScope, idToMinutes);
                // Every row is rewritten, including rows with no matching task, which show "0".
                dr["timeLogMinutes"] = FormatMinutesForPreview(minutes);
            }
        }

        private static string FormatMinutesForPreview(double minutes)
        {
            if (double.IsNaN(minutes) || double.IsInfinity(minutes))
                return "0";
            // Uses a 1e-6 tolerance, wider than the cell formatters: 89.9999999 gives "90"; NaN or
            // infinity gives "0".
            if (Math.Abs(minutes - Math.Round(minutes)) < 1e-6)
                return Math.Round(minutes).ToString("0", CultureInfo.InvariantCulture);
            return minutes.ToString("G", CultureInfo.InvariantCulture);
        }

        private static string GetTaskWbsKey(TaskManagementDto t)
        {
            // CodeAuxiliar takes priority; Code is used only when the auxiliary code is blank.
            string aux = t.CodeAuxiliar?.Trim();
            if (!string.IsNullOrEmpty(aux))
                return aux;
            return t.Code?.Trim() ?? string.Empty;
        }

        private static bool TaskMatchesWbsKey(TaskManagementDto t, string wbs)
        {
            // Exact trimmed, case-insensitive equality against either code; no prefix matching
            // happens here.
            string key = wbs?.Trim() ?? string.Empty;
            if (string.IsNullOrEmpty(key))
                return false;

            if (string.Equals(t.Code?.Trim(), key, StringComparison.OrdinalIgnoreCase))
                return true;
            if (string.Equals(t.CodeAuxiliar?.Trim(), key, StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }
    }
}
