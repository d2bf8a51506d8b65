/*
 * Builds a weekly hours report per employee and task, and shows it in a DevExpress web document
 * viewer. Page_Load checks the licence and sets up the form on the first request. The button click
 * takes the selected employees, works out the Monday-to-Sunday week of the chosen date and fetches
 * the task management report data. BuildWeeklyTaskRows then turns that data into one row per
 * employee and task, adding up hours parsed from "HH:mm" text for each weekday. When no rows
 * result, the viewer is hidden and an info alert is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class WbsEmployeeWeeklyTemplateExport : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page goes on only when ValidateUserAccess returns true; the flag passed to it is
            // true on cloud deployments or when the licence includes the exportation module.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            // Without the task management module the page returns before labels are localized or
            // controls are set up, and this check runs on postbacks as well.
            if (TimeTrackLogic?.fLicence?.ModuleTaskManagement != true)
                return;

            LoadLanguageResources();

            // Defaults are applied only on the first plain request, so a postback keeps the week
            // the user picked.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit(nameof(WbsEmployeeWeeklyTemplateExport), "");

                // When the role's OnlyIsDataBool flag is set, the employee selection controls are
                // hidden, and GetSelectedEmployeesByRole alone decides the employees at report
                // time.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.TreeDeps.Enabled = false;
                    SelectionTree.TreeDeps.Visible = false;
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabelEmployee.Visible = false;
                }

                // The week picker starts at the employee's StartDateFilters, and the viewer stays
                // hidden until a report has been built.
                ASPxDateEditWeek.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxWebDocumentViewer1.Visible = false;
            }
        }

        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.WbsWeeklyWorksheetExportBreadcrumbSub);
            SetActiveMenuItems("ParentImportExport", "ParentImportExport");

            PageHeaderLabel.Text = Resx.WbsWeeklyWorksheetExportPageTitle;
            ASPxLabelEmployee.Text = Resx.Employees + ":";
            ASPxLabelWeek.Text = Resx.Week + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // Without the task management report service nothing can be generated, so the problem
            // is logged and the user sees an error alert.
            if (ReportsManager?.TaskManagement == null)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("WbsEmployeeWeeklyTemplateExport: ReportsManager.TaskManagement is null.");
                ShowAlertBox(Resx.WbsExportReportServiceUnavailable, "Error");
                return;
            }

            var employeeList = SelectionTree.GetSelectedEmployeesByRole();

            if (employeeList == null || employeeList.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // A Wednesday selection moves back two days to its Monday, and weekEnd is the Sunday
            // six days after that.
            var weekStart = GetWeekStartMonday(ASPxDateEditWeek.Date);
            var weekEnd = weekStart.AddDays(6);

            // The start is passed as Monday at midnight, and the end goes through GetEndDay on the
            // Sunday.
            var report = ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(employeeList, weekStart.Date, weekEnd.GetEndDay());

            if (report == null || report.TaskManagement == null || report.TaskManagement.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // All tasks and cost centers are loaded once, so the lookups for each task group run
            // in memory.
            var allTasks = TimeTrackLogic.Logic.CrudService.GetAll<TaskManagementDto>().ToList();
            var allCc = TimeTrackLogic.Logic.CrudService.GetAll<CostCenterDto>().ToList();

            var weeklyRows = BuildWeeklyTaskRows(report, allTasks, allCc);

            // This list can be empty even when the report has employees, because groups with a
            // blank task name are skipped.
            if (weeklyRows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            var xtraReport = new WbsEmployeeWeeklyXtraReport(TimeTrackLogic.Logic);
            xtraReport.AddData(weeklyRows, weekStart, weekEnd, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            var cachedReportSource = new CachedReportSourceWeb(xtraReport);
            ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
        }

        /// <summary>
        /// Monday start of the week containing the selected date.
        /// </summary>
        private static DateTime GetWeekStartMonday(DateTime selectedDate)
        {
            // Every defined DayOfWeek value has its own case, so the default branch only returns
            // the date unchanged for a value outside the enum.
            var dt = selectedDate.Date;
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Monday: return dt;
                case DayOfWeek.Tuesday: return dt.AddDays(-1);
                case DayOfWeek.Wednesday: return dt.AddDays(-2);
                case DayOfWeek.Thursday: return dt.AddDays(-3);
                case DayOfWeek.Friday: return dt.AddDays(-4);
                case DayOfWeek.Saturday: return dt.AddDays(-5);
                case DayOfWeek.Sunday: return dt.AddDays(-6);
                default: return dt;
            }
        }

        private static List<WbsEmployeeWeeklyTaskRowViewModel> BuildWeeklyTaskRows(
            EmployeeTaskManagementReportViewModel report,
            List<TaskManagementDto> allTasks,
            List<CostCenterDto> allCc)
        {
            var result = new List<WbsEmployeeWeeklyTaskRowViewModel>();

            // Employees are processed in order of Number, and each one yields one output row for
            // each distinct non-blank task name.
            foreach (var emp in report.TaskManagement.OrderBy(x => x.Number))
            {
                // Task names are trimmed and compared case-insensitively, so "Design " and
                // "design" fall into one group, whose key keeps the spelling seen first.
                var byTask = report.Rows
                    .Where(r => r.IdEmployee == emp.IdEmployee)
                    .GroupBy(r => (r.ExtraInfo ?? string.Empty).Trim(), StringComparer.OrdinalIgnoreCase);

                foreach (var g in byTask)
                {
                    var taskName = g.Key;
                    if (string.IsNullOrEmpty(taskName))
                        continue;

                    // The task is matched by name, and the first case-insensitive match wins; with
                    // no match, both the task code and the project WBS stay empty.
                    var task = allTasks.FirstOrDefault(t => string.Equals(t.Name, taskName, StringComparison.OrdinalIgnoreCase));
                    var codeTask = task?.Code ?? string.Empty;
                    var projectWbs = string.Empty;
                    if (task != null)
                        projectWbs = allCc.FirstOrDefault(x => x.IdCostCenter == task.IdCostCenter)?.Name ?? string.Empty;

                    // All seven days are pre-filled with zero, so the += below never meets a
                    // missing key and unused days show 0.
                    var hoursByDay = new Dictionary<DayOfWeek, decimal>();
                    foreach (DayOfWeek d in Enum.GetValues(typeof(DayOfWeek)))
                        hoursByDay[d] = 0m;

                    foreach (var row in g)
                    {
                        var dt = row.Date;
                        var dow = dt.DayOfWeek;
                        // Hours are bucketed by weekday only, not by calendar date, which gives
                        // one value per day because the fetched range covers exactly one week.
                        hoursByDay[dow] += (decimal)ParseHours(row.EfectiveHours);
                    }

                    // The row total is the sum of the seven day values, for example 7.5 on Monday
                    // and 8 on Tuesday give 15.5.
                    var rowTotal = hoursByDay.Values.Sum();

                    result.Add(new WbsEmployeeWeeklyTaskRowViewModel
                    {
                        IdEmployee = emp.IdEmployee,
                        Number = emp.Number,
                        Name = emp.Name ?? string.Empty,
                        DepName = emp.DepName ?? string.Empty,
                        RhEmployeeNumber = emp.RhEmployeeNumber ?? string.Empty,
                        TaskCode = codeTask,
                        TaskName = taskName,
                        ProjectWbs = projectWbs,
                        HoursMon = hoursByDay[DayOfWeek.Monday],
                        HoursTue = hoursByDay[DayOfWeek.Tuesday],
                        HoursWed = hoursByDay[DayOfWeek.Wednesday],
                        HoursThu = hoursByDay[DayOfWeek.Thursday],
                        HoursFri = hoursByDay[DayOfWeek.Friday],
                        HoursSat = hoursByDay[DayOfWeek.Saturday],
                        HoursSun = hoursByDay[DayOfWeek.Sunday],
                        RowTotal = rowTotal
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Hours from "HH:mm" string.
        /// </summary>
        private static double ParseHours(string efectiveHours)
        {
            // Blank input, input without a colon, or parts that don't parse as integers all count
            // as 0 hours.
            if (string.IsNullOrWhiteSpace(efectiveHours))
                return 0;
            var parts = efectiveHours.Trim().Split(':');
            if (parts.Length < 2)
                return 0;
            // Only the first two colon-separated parts are read, so "7:45" gives 7 + 45/60 = 7.75,
            // and any seconds part in "07:45:00" is ignored.
            if (int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var h)
                && int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var m))
            {
                return h + (m / 60.0);
            }

            return 0;
        }

        /// <summary>
        /// These fields hold the page's server controls, which Page_Load and the click handler use.
        /// </summary>
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ASPxButtonReport;
        protected DevExpress.Web.ASPxLabel ASPxLabelEmployee;
        protected SelectionTree SelectionTree;
        protected DevExpress.Web.ASPxLabel ASPxLabelWeek;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditWeek;
        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    }
}
