/*
 * Exports employee vacations for a chosen date range as a semicolon-separated CSV file from a web
 * page. A consult click checks the dates and the employee selection, loads vacations for the
 * selected employees and turns each one into a grid row. Each row gets the employee's RH number
 * and a superior contact string built from the superior's name and RH number. The rows live in
 * session, so later postbacks rebind the grid and the create-file click writes those same rows to
 * the downloads folder and opens the file in a new window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.UI;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.infrastructure.logging;
using track.application.Helpers;

namespace time.track_portal.ImportExport
{
    public class VacationsCsvExport : BasePageExtended
    {
        /// <summary>
        /// Protected fields are wired by ASP.NET to the page's server controls with matching IDs,
        /// so renaming one requires renaming the control in the markup.
        /// </summary>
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
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        /// <summary>
        /// Rows are kept in session rather than view state, so they survive postbacks until the
        /// next consult or a fresh page load replaces them.
        /// </summary>
        public List<DynamicExportReportViewModel> Employees
        {
            get { return GetSessionValue<List<DynamicExportReportViewModel>>("VacationsCsvExportEmployees"); }
            set { SetSessionValue("VacationsCsvExportEmployees", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Outside the cloud the page needs the exportation licence module; a null logic object
            // or licence counts as no access, and the method stops before any controls are filled.
            if (!ValidateUserAccess(module: (TimeTrackLogic?.IsCloud() ?? false) ? true : (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            LoadLanguageResources();

            // Only the first GET audits the view and resets data; callbacks and postbacks just
            // rebind the grid from session so it keeps its rows.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("VacationsCsvExport", "");
                InitData();
            }
            else
            {
                BindGridView();
            }
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "Vacations CSV");
            SetActiveMenuItems("ParentImportExport", "Exportation");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = "Vacations CSV";
            ASPxLabelEmployees.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
        }

        private void InitData()
        {
            // A fresh load always clears any rows left in session from an earlier visit.
            Employees = new List<DynamicExportReportViewModel>();
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            BindGridView();
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = Employees;
            ASPxGridView1.DataBind();
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Only whole date values are compared here; the end date is widened to its end of day
            // later, after validation.
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            // The chosen dates are saved back to the shared filter values that InitData reads, so
            // the next fresh load restores them.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            DateTime startDate = ASPxDateEditStartDate.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);
            GetData(startDate, endDate);
        }

        private void GetData(DateTime startDate, DateTime endDate)
        {
            Employees = new List<DynamicExportReportViewModel>();

            // Duplicate tree nodes for the same employee are collapsed so each employee is queried
            // once.
            List<Guid> idsEmployees = SelectionTree.GetSelectedNodesReport()
                .Select(x => x.IdEmployees)
                .Distinct()
                .ToList();

            // An empty selection yields an empty grid without the no-data alert shown further
            // down.
            if (idsEmployees.Count == 0)
            {
                BindGridView();
                return;
            }

            HashSet<Guid> idsEmployeesSet = new HashSet<Guid>(idsEmployees);

            // GroupBy with First keeps one record per key, so duplicate entries in the lists do
            // not make ToDictionary throw.
            Dictionary<Guid, global::track.application.Dtos.Aggregates.EmployeeAggregateDto> employeesById = EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            Dictionary<Guid, EmployeesSuperiorReportViewModel> superiorByEmployee = TimeTrackLogic.Logic.ReportRepository
                .GetEmployeesSuperiorReportViewModelList(idsEmployees, true)
                .GroupBy(x => x.IdEmployee)
                .ToDictionary(g => g.Key, g => g.First());

            // Built from the whole employee list, not just the selection, because a superior may
            // not be among the selected employees.
            Dictionary<int, string> rhNumberBySuperior = EmployeeDetails.EmployeeList
                .GroupBy(x => x.Number)
                .ToDictionary(g => g.Key, g => (g.First().RhEmployeeNumber ?? string.Empty).Trim());

            List<global::track.domain.Entities.VacationDto> vacations = TimeTrackLogic.Logic.VacationRepository.GetVacationListDto(
                idsEmployees,
                startDate,
                endDate,
                1);

            // A null result is treated like no vacations, which reaches the no-data alert below.
            if (vacations != null)
            {
                foreach (global::track.domain.Entities.VacationDto v in vacations.OrderBy(x => x.StartDate))
                {
                    // Vacations whose employee is not in the loaded employee list produce no row.
                    if (!employeesById.TryGetValue(v.IdEmployees, out global::track.application.Dtos.Aggregates.EmployeeAggregateDto emp))
                        continue;

                    // A blank RH number falls back to the internal number, e.g. RH number "  "
                    // with Number 42 gives "42".
                    string EmployeeRhNumber = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                    if (string.IsNullOrWhiteSpace(EmployeeRhNumber))
                        EmployeeRhNumber = emp.Number.ToString(CultureInfo.InvariantCulture);

                    string EmployeeSuperior = string.Empty;
                    // With no superior record, or no RH number for the superior, EmployeeSuperior
                    // stays empty because BuildSuperiorEmail returns empty for a blank number.
                    if (superiorByEmployee.TryGetValue(v.IdEmployees, out EmployeesSuperiorReportViewModel sup))
                    {
                        string SuperiorNumberRh = string.Empty;
                        if (rhNumberBySuperior.TryGetValue(sup.NumberSup, out string NumberSuperiorRh))
                            SuperiorNumberRh = NumberSuperiorRh;

                        EmployeeSuperior = BuildSuperiorEmail(sup.NameSup, SuperiorNumberRh);
                    }

                    // The row's date and processed year both come from the vacation's start date;
                    // the end date is kept only in EndDate.
                    Employees.Add(new DynamicExportReportViewModel
                    {
                        IdEmployee = emp.IdEmployees,
                        Number = emp.Number,
                        Name = emp.Name ?? string.Empty,
                        EmployeeNumber = EmployeeRhNumber,
                        EmployeeName = emp.Name ?? string.Empty,
                        Date = v.StartDate.Date,
                        StartDate = v.StartDate,
                        EndDate = v.EndDate,
                        ProcessedYear = v.StartDate.Year,
                        VacationPeriod = GetVacationPeriod(v.TypeVacation),
                        EmployeeSuperior = EmployeeSuperior,
                        EntityType = "vacations",
                        EntityTypeText = "Vacations"
                    });
                }
            }

            // The empty check comes after this call, so the alert reflects the list as this call
            // leaves it.
            MergeEmployee(Employees);

            if (Employees.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }

            BindGridView();
        }

        /// <summary>
        /// Any type other than the morning and afternoon identifiers, including Guid.Empty, is
        /// labelled as a full day.
        /// </summary>
        private static string GetVacationPeriod(Guid vacationType)
        {
            if (vacationType == AppIdentifiers.idVacationsMorning)
                return "Manhã";

            if (vacationType == AppIdentifiers.idVacationsAfternoon)
                return "Tarde";

            return "Dia";
        }

        /// <summary>
        /// Takes the first and last words of the name, lowercases them and appends "@" plus the
        /// trimmed RH number, e.g. "First Middle Last" with " 123 " gives "firstlast@123"; a
        /// single-word name uses just that word.
        /// </summary>
        private static string BuildSuperiorEmail(string superiorName, string superiorRhEmployeeNumber)
        {
            if (string.IsNullOrWhiteSpace(superiorName) || string.IsNullOrWhiteSpace(superiorRhEmployeeNumber))
                return string.Empty;

            string[] parts = superiorName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A name made only of spaces passes the whitespace check as blank earlier, but this
            // guard still covers an empty split.
            if (parts.Length == 0)
                return string.Empty;

            string userPart = parts[0];
            if (parts.Length > 1)
                userPart += parts[parts.Length - 1];

            return userPart.ToLowerInvariant() + "@" + superiorRhEmployeeNumber.Trim();
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The file can only be built from rows loaded by a prior consult in this session.
            if (Employees == null || Employees.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }

            // The name is stamped to the second with local time, so two clicks within the same
            // second target the same file and the second overwrites the first.
            string fileName = $"Vacations_{DateTime.Now:yyyyMMdd_HHmmss}.csv";
            string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
            FileHelper.EnsureDirectoryExists(filePath);

            try
            {
                BuildCsvFile(filePath);
                var fileInfo = new FileInfo(filePath);
                // The download window is opened only if the file is actually on disk, while the
                // success alert is shown either way once no exception occurs.
                if (fileInfo.Exists)
                {
                    string downloadUrl = TimeTrackLogic.DownloadsUrl + fileInfo.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + downloadUrl + "','_blank');", true);
                }
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success", "");
            }
            catch (Exception ex)
            {
                // Any failure while writing is logged and reported as an alert instead of
                // surfacing as an error page.
                AppLog.Log.Error("VacationsCsvExport.ButtonCreate_Click", ex);
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }

        private void BuildCsvFile(string path)
        {
            var sb = new StringBuilder();
            sb.AppendLine("DATA_FERIAS;PERIODO;AnoProcessado;NOME_COLABORADOR;NumeroMecanografico;CHEFIA");

            // Rows are sorted by vacation date, then employee name, independent of the grid's
            // order.
            foreach (DynamicExportReportViewModel row in Employees.OrderBy(x => x.Date).ThenBy(x => x.EmployeeName))
            {
                // The invariant culture keeps the slashes literal, so the date reads like
                // 05/03/2024 whatever the server culture.
                sb.Append(row.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
                sb.Append(';');
                sb.Append(row.VacationPeriod ?? string.Empty);
                sb.Append(';');
                sb.Append(row.ProcessedYear.ToString(CultureInfo.InvariantCulture));
                sb.Append(';');
                // Semicolons inside text fields are replaced with spaces because fields are not
                // quoted and the semicolon is the column separator.
                sb.Append((row.EmployeeName ?? string.Empty).Replace(';', ' '));
                sb.Append(';');
                sb.Append((row.EmployeeNumber ?? string.Empty).Replace(';', ' '));
                sb.Append(';');
                sb.Append((row.EmployeeSuperior ?? string.Empty).Replace(';', ' '));
                sb.AppendLine();
            }

            // UTF8Encoding(true) writes a byte-order mark, so the file begins with the UTF-8 BOM
            // before the header line.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
        }
    }
}
