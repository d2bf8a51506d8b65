/*
 * Drives an export page that looks up absence, vacation and extra-hours rows for the employees and
 * date range the user picks, and writes them to a fixed-width text file. The Consult button checks
 * the filters, asks a DynamicExportEngine for rows of each chosen type, merges them, and stores
 * them in session. The grid rebinds from that session list on every postback and callback. The
 * create button reads the same list to build one line per row, saves it under the downloads path,
 * and opens it in a new browser window.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.UI;
using track.application.Helpers;
using track.application.Logic.ImportExport;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.domain.Constants;
using track.resources.Resources;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public class Macwin : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabelEmployees;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelStartDate;
        protected ASPxDateEdit ASPxDateEditStartDate;
        protected ASPxLabel ASPxLabelEndDate;
        protected ASPxDateEdit ASPxDateEditEndDate;
        protected ASPxLabel ASPxLabelTypes;
        protected ASPxDropDownEdit ASPxDropDownEditTypes;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        public List<DynamicExportReportViewModel> Employees
        {
            // Held in session under "MacwinEmployees", so rows found by Consult outlive the
            // request and are still there for grid callbacks and for the later create click.
            get { return GetSessionValue<List<DynamicExportReportViewModel>>("MacwinEmployees"); }
            set { SetSessionValue("MacwinEmployees", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // In cloud mode the export feature always counts as licensed; otherwise it follows the
            // licence's ModuleExportation flag. If TimeTrackLogic or the licence is null, the
            // result falls back to false.
            var expLicenceFeature = !(TimeTrackLogic?.IsCloud() ?? false) ? TimeTrackLogic?.fLicence?.ModuleExportation ?? false : true;

            if (!ValidateUserAccess(null, expLicenceFeature))
                return;

            LoadLanguageResources();

            // The first load audits the view and seeds the filters, then returns without binding.
            // Later postbacks and callbacks rebind the grid from session so it keeps its rows.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Macwin", "");
                InitData();
                return;
            }

            BindGridView();
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.Resx.ImportExport, "MACWIN");

            SetActiveMenuItems("ParentImportExport", "Macwin");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "MACWIN";
            ASPxLabelEmployees.Text = Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Localization.Resx.EndDate + ":";
            ASPxLabelTypes.Text = Localization.Resx.ExportType + ":";
            ButtonImport.Text = Localization.Resx.Consult;
            ButtonCreate.Text = Localization.Resx.CreateFile;
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = Employees;
            ASPxGridView1.DataBind();
        }

        private void InitData()
        {
            // Clears rows left in session from an earlier visit, so the grid and the create button
            // start empty.
            Employees = new List<DynamicExportReportViewModel>();
            // Restores the dates saved by the last Consult click.
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            LoadTypes();
        }

        private void LoadTypes()
        {
            var listBox = (ASPxListBox)ASPxDropDownEditTypes.FindControl("listBoxTypes");
            // If the list box isn't found inside the drop-down, the types stay unloaded and no
            // type will be selected.
            if (listBox == null)
                return;

            listBox.DataSource = GetFixedTypeItems();
            listBox.DataBind();

            // Every type starts selected, so a plain Consult returns all three kinds.
            foreach (DevExpress.Web.ListEditItem item in listBox.Items)
            {
                item.Selected = true;
            }

            SyncDropDownTextFromListBox(ASPxDropDownEditTypes, "listBoxTypes");
        }

        /// <summary>
        /// These Ids must match the cases in BuildRowsByEntityType and the "extra_hours" check in
        /// BuildMacwinFile; a new Id needs a case there too, or it yields no rows.
        /// </summary>
        private static List<SimpleItem> GetFixedTypeItems()
        {
            return new List<SimpleItem>
            {
                new SimpleItem { Id = "absences", Name = Localization.Resx.Absences },
                new SimpleItem { Id = "vacations", Name = Localization.Resx.Vacations },
                new SimpleItem { Id = "extra_hours", Name = Localization.Resx.ExtraHours }
            };
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure: the date order, then the employee
            // selection, then the type selection.
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            var selectedTypes = GetSelectedEntityTypes();
            if (selectedTypes.Count == 0)
            {
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                return;
            }

            // Saves the filters back so InitData shows them on the next first load.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The start is cut to midnight, while the end goes through GetEndDay so the last
            // chosen day is part of the range.
            var startDate = ASPxDateEditStartDate.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);
            GetData(selectedTypes, startDate, endDate);
        }

        private void GetData(List<string> selectedTypes, DateTime startDate, DateTime endDate)
        {
            Employees = new List<DynamicExportReportViewModel>();

            // This uses GetSelectedNodesReport, not the node check in ButtonImport_Click. If it
            // yields no employee, the grid is bound empty and no alert is shown.
            var idsEmployees = SelectionTree.GetSelectedNodesReport()
                .Select(x => x.IdEmployees)
                .Distinct()
                .ToList();

            if (idsEmployees.Count == 0)
            {
                BindGridView();
                return;
            }

            var idsEmployeesSet = new HashSet<Guid>(idsEmployees);
            // Only selected employees are kept, and the first entry for each id wins, so
            // duplicates in EmployeeList can't break ToDictionary.
            var employeesById = EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            var engine = new DynamicExportEngine(TimeTrackLogic.Logic);

            // Rows are appended one type at a time in the order the types were selected, then
            // MergeEmployee runs over the whole list.
            foreach (var entityType in selectedTypes)
            {
                Employees.AddRange(BuildRowsByEntityType(
                    engine,
                    idsEmployees,
                    employeesById,
                    entityType,
                    startDate,
                    endDate));
            }

            MergeEmployee(Employees);

            // The alert only informs; the empty list is still bound so old rows vanish from the
            // grid.
            if (Employees.Count == 0)
            {
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            BindGridView();
        }

        private static List<DynamicExportReportViewModel> BuildRowsByEntityType(
            DynamicExportEngine engine,
            List<Guid> idsEmployees,
            Dictionary<Guid, global::track.application.Dtos.Aggregates.EmployeeAggregateDto> employeesById,
            string entityType,
            DateTime startDate,
            DateTime endDate)
        {
            // A blank type, or one matching no case, adds nothing instead of throwing.
            if (string.IsNullOrWhiteSpace(entityType))
                return new List<DynamicExportReportViewModel>();

            // Trimming and lower-casing let " Absences " match the "absences" case.
            switch (entityType.Trim().ToLowerInvariant())
            {
                case "absences":
                    return engine.BuildAbsenceRows(
                        idsEmployees,
                        employeesById,
                        startDate,
                        endDate,
                        convertToMinutes: false,
                        includeConsolidationFilter: false);
                case "vacations":
                    return engine.BuildVacationRows(
                        idsEmployees,
                        employeesById,
                        startDate,
                        endDate,
                        convertToMinutes: false,
                        preferDurationMinutes: false);
                case "extra_hours":
                    return engine.BuildExtraHoursRows(
                        idsEmployees,
                        employeesById,
                        startDate,
                        endDate,
                        convertToMinutes: false);
                default:
                    return new List<DynamicExportReportViewModel>();
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Employees is null or empty when Consult hasn't run in this session, or returned
            // nothing.
            if (Employees == null || Employees.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            // The name carries the time to the second, so two files made in the same second share
            // one path.
            var fileName = $"Macwin_{DateTime.Now:yyyyMMdd_HHmmss}.txt";
            var savePath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
            // This runs before the try, so if the folder can't be made the error isn't caught
            // here.
            FileHelper.EnsureDirectoryExists(savePath);

            try
            {
                BuildMacwinFile(savePath);

                var myFile = new FileInfo(savePath);
                if (myFile.Exists)
                {
                    var myFileName = TimeTrackLogic.DownloadsUrl + myFile.Name;
                    // Opens the new file in a browser tab through the downloads URL that mirrors
                    // DownloadsPath.
                    ScriptManager.RegisterStartupScript(this, GetType(),
                        "OpenWindow", "window.open('" + myFileName + "','_blank');", true);
                }

                ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                // Any failure while writing or opening is logged and reported to the user; it
                // isn't rethrown.
                AppLog.Log.Error("Macwin.ButtonCreate_Click", ex);
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        private void BuildMacwinFile(string path)
        {
            var content = new StringBuilder();

            foreach (var row in Employees)
            {
                // Macwin line layout:
                // Absence: F + 10-char number + ddmmyyyy + 4-char code + 6-char duration + 7-char "1000000"
                // Extra Hours: H + 10-char number + ddmmyyyy + 4-char code + 6-char duration + 7-char "1000000"
                var typePrefix = string.Equals(row.EntityType, "extra_hours", StringComparison.OrdinalIgnoreCase)
                    ? "H"
                    : "F";

                // PadLeft pads with spaces on the left, so Number 42 becomes eight spaces then
                // "42". Longer values aren't cut, so they would widen the line.
                var employeeNumber = row.Number.ToString().PadLeft(10);
                var dateText = row.Date.ToString("ddMMyyyy");
                // A null code becomes four spaces. Code "A1" becomes "  A1".
                var codeText = (row.Code ?? string.Empty).PadLeft(4);
                var durationText = FormatMacwinDuration(row.Quantity);
                var fixedSuffix = "1000000";

                // Example: Number 42, code "A1" and 7h30m give "F", "        42", the eight date
                // digits, "  A1", "007.50", then "1000000". Each line ends with
                // Environment.NewLine.
                content.AppendLine(
                    typePrefix +
                    employeeNumber +
                    dateText +
                    codeText +
                    durationText +
                    fixedSuffix);
            }

            // Encoding.UTF8 writes a byte-order mark before the first line.
            File.WriteAllText(path, content.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// A missing quantity is written as zero hours so the line keeps its width.
        /// </summary>
        private static string FormatMacwinDuration(TimeSpan? quantity)
        {
            if (quantity == null)
                return "000.00";

            // The hours are decimal, not hours and minutes: 90 minutes gives 1.5, written
            // "001.50". The invariant culture keeps a dot as the separator whatever the server's
            // locale.
            var totalHours = quantity.Value.TotalMinutes / 60d;
            return totalHours.ToString("000.00", CultureInfo.InvariantCulture);
        }

        private List<string> GetSelectedEntityTypes()
        {
            // Blank values are dropped, the rest trimmed, and case-insensitive duplicates merged
            // keeping the first spelling, so "Absences" and "absences" query once.
            return GetDropDownSelectedValues<string>(ASPxDropDownEditTypes, "listBoxTypes")
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Binds the fixed type choices to the list box; Id is the value sent back, Name the
        /// localized text.
        /// </summary>
        private class SimpleItem
        {
            public string Id { get; set; } = string.Empty;
            public string Name { get; set; } = string.Empty;
        }
    }
}
