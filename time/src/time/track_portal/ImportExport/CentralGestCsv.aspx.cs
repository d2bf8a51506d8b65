/*
 * Builds a CentralGest export of employee absences, vacations and extra hours as a
 * semicolon-separated file. The consult button checks the date range, the employee tree and the
 * type list. GetData then asks DynamicExportEngine for rows for each selected type and stores them
 * in a session-backed list, which the grid rebinds from on every later request. The create button
 * writes that same stored list to a timestamped CSV in the downloads folder and opens it in a new
 * window, so a consult must succeed before a file has content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Logic.ImportExport;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.resources.Resources;
using track.infrastructure.logging;
using track.application.Helpers;
using Localization = track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class CentralGestCsv : BasePageExtended
    {
        #region Properties

        /// <summary>
        /// Rows of the last consult, kept in session under this page's own key so they survive
        /// postbacks and stay apart from the TXT page's rows.
        /// </summary>
        public List<DynamicExportReportViewModel> Employees
        {
            get => GetSessionValue<List<DynamicExportReportViewModel>>("CentralGestCsvEmployees");
            set => SetSessionValue("CentralGestCsvEmployees", value);
        }

        #endregion

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud deployments always pass the module check. Otherwise access needs the licence's
            // export module flag, and a null TimeTrackLogic or licence counts as no access.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? TimeTrackLogic?.fLicence?.ModuleExportation == true : true))
            {
                return;
            }

            LoadLanguageResources();

            // The first load only resets state and loads the filters. Every later postback or
            // callback rebinds the grid from the session list so it keeps its rows.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CentralGestCsv", "");

                InitData();

                return;
            }

            BindGridView();
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Localization.Resx.ImportExport, "CentralGest CSV");
            SetActiveMenuItems("ParentImportExport", "CentralGest");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "CentralGest CSV";
            ASPxLabelEmployees.Text = $"{Localization.Resx.Employees}:";
            ASPxLabelStartDate.Text = $"{Localization.Resx.StartDate}:";
            ASPxLabelEndDate.Text = $"{Localization.Resx.EndDate}:";
            ASPxLabelTypes.Text = $"{Localization.Resx.ExportType}:";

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
            // Clears rows left in session from an earlier visit, so the create button reports no
            // data until a new consult.
            Employees = new List<DynamicExportReportViewModel>();

            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            LoadTypes();
        }

        private void LoadTypes()
        {
            ASPxListBox listBoxTypes = (ASPxListBox)ASPxDropDownEditTypes.FindControl("listBoxTypes");

            if (listBoxTypes == null)
            {
                return;
            }

            listBoxTypes.DataSource = GetFixedTypeItems();
            listBoxTypes.DataBind();

            foreach (ListEditItem item in listBoxTypes.Items)
            {
                item.Selected = true;
            }

            SyncDropDownTextFromListBox(ASPxDropDownEditTypes, "listBoxTypes");
        }

        /// <summary>
        /// These Ids are the keys BuildRowsByEntityType switches on, and BuildCsvFile compares
        /// against "extra_hours", so renaming one here needs the same change in both places.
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

        #endregion

        #region Import

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // This only checks that some tree node is selected. GetData reads employee IDs from
            // the report selection and, if there are none, binds an empty grid without an alert.
            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            List<string> selectedTypes = GetSelectedEntityTypes();

            if (selectedTypes.Count == 0)
            {
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                return;
            }

            // The raw picker values are saved as shared filters before being normalized, so
            // InitData shows the same range on the next visit.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            DateTime startDate = ASPxDateEditStartDate.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            GetData(selectedTypes, startDate, endDate);
        }

        private void GetData(List<string> selectedTypes, DateTime startDate, DateTime endDate)
        {
            // The stored rows are replaced first, so an empty result never leaves the previous
            // consult's rows in the grid or the file.
            Employees = new List<DynamicExportReportViewModel>();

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

            // GroupBy with First keeps one entry per ID, because ToDictionary would throw if
            // EmployeeList held the same employee twice. Selected IDs that are missing from
            // EmployeeList get no entry but are still passed to the engine.
            var employeesById = EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            var exportEngine = new DynamicExportEngine(TimeTrackLogic.Logic);

            // Rows are appended type by type in the order of selectedTypes, and then the whole
            // list goes through MergeEmployee before the empty check.
            foreach (var entityType in selectedTypes)
            {
                Employees.AddRange(
                    BuildRowsByEntityType(
                        exportEngine,
                        idsEmployees,
                        employeesById,
                        entityType,
                        startDate,
                        endDate));
            }

            MergeEmployee(Employees);

            if (Employees.Count == 0)
            {
                ShowAlertBox(Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            BindGridView();
        }

        private static List<DynamicExportReportViewModel> BuildRowsByEntityType(
            DynamicExportEngine engine,
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            string entityType,
            DateTime startDate,
            DateTime endDate)
        {
            if (string.IsNullOrWhiteSpace(entityType))
            {
                return new List<DynamicExportReportViewModel>();
            }

            // Blank or unknown types return an empty list instead of an error; Trim and
            // ToLowerInvariant let " Vacations" match "vacations".
            switch (entityType.Trim().ToLowerInvariant())
            {
                case "absences":
                    return engine.BuildAbsenceRows(
                        idsEmployees, employeesById, startDate, endDate);

                case "vacations":
                    return engine.BuildVacationRows(
                        idsEmployees, employeesById, startDate, endDate);

                case "extra_hours":
                    return engine.BuildExtraHoursRows(
                        idsEmployees, employeesById, startDate, endDate);

                default:
                    return new List<DynamicExportReportViewModel>();
            }
        }

        #endregion

        #region Create File

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The file is built only from the session rows of the last consult, not from the
            // current filter values, so changed filters need a new consult first.
            if (Employees == null || Employees.Count == 0)
            {
                ShowAlertBox(Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            // The name has second precision, so two files created in the same second share a path
            // and the later write replaces the earlier one.
            string fileName = $"CentralGest_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
            string path = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
            FileHelper.EnsureDirectoryExists(path);

            try
            {
                BuildCsvFile(path);

                FileInfo file = new FileInfo(path);

                if (file.Exists)
                {
                    // DownloadsUrl is joined by plain concatenation, so it must already end with a
                    // separator for the link to resolve.
                    string downloadUrl = TimeTrackLogic.DownloadsUrl + file.Name;
                    ScriptManager.RegisterStartupScript(
                        this, GetType(), "OpenWindow",
                        $"window.open('{downloadUrl}','_blank');", true);
                }

                ShowAlertBox(Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("CentralGestCsv.ButtonCreate_Click", ex);
                ShowAlertBox(Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        /// <summary>
        /// Gera CSV no formato CentralGest:
        /// número(0000);data(yyyyMMdd);tipo(D/A);código;quantidade(hhmm);
        /// </summary>
        private void BuildCsvFile(string path)
        {
            // Each row becomes one line with a trailing semicolon. For example, Number 7 on an
            // extra-hours row with code X and 7h30 gives "0007;<yyyyMMdd>;A;X;0730;".
            var sb = new System.Text.StringBuilder();

            foreach (var row in Employees)
            {
                // PadLeft only widens: 7 becomes "0007", but 12345 stays five digits and is not
                // cut.
                string numero = row.Number.ToString().PadLeft(4, '0');
                string data = row.Date.ToString("yyyyMMdd");
                // Only extra_hours rows are marked A; absences, vacations and any other type are
                // marked D.
                string tipo = string.Equals(row.EntityType, "extra_hours", StringComparison.OrdinalIgnoreCase) ? "A" : "D";
                string codigo = row.Code ?? string.Empty;

                string quantidade = FormatCsvDuration(row.Quantity);

                sb.AppendLine($"{numero};{data};{tipo};{codigo};{quantidade};");
            }

            // Encoding.UTF8 writes a byte-order mark at the start of the file. AppendLine ends
            // every line, the last one included, with Environment.NewLine.
            File.WriteAllText(path, sb.ToString(), System.Text.Encoding.UTF8);
        }

        private static string FormatCsvDuration(TimeSpan? quantity)
        {
            if (!quantity.HasValue)
            {
                return "0000";
            }

            TimeSpan ts = quantity.Value;
            // Hours are whole TotalHours, so days fold in and the width can pass four digits:
            // 26h05 gives "2605" and 125h00 gives "12500". Seconds are dropped, and Math.Abs drops
            // the sign, so minus 1h30 also gives "0130".
            int hours = Math.Abs((int)ts.TotalHours);
            int minutes = Math.Abs(ts.Minutes);

            return $"{hours:D2}{minutes:D2}";
        }

        #endregion

        #region Helpers

        private List<string> GetSelectedEntityTypes()
        {
            // Blank values are dropped and the rest are trimmed and de-duplicated ignoring case,
            // which keeps the first spelling and the original order.
            return GetDropDownSelectedValues<string>(ASPxDropDownEditTypes, "listBoxTypes")
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        #endregion

        private class SimpleItem
        {
            public string Id { get; set; } = string.Empty;

            public string Name { get; set; } = string.Empty;
        }
    }
}
