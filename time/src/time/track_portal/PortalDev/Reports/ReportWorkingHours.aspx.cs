/*
 * Serves a page that reports worked hours per employee over a date range in a DevExpress web
 * document viewer. Page_Load checks access and sets the localized labels on every request, but
 * fills the date pickers from the saved filters only on the first load. The report button calls
 * LoadReport, which validates the range and the selection and saves the range as the filters. It
 * then fetches rows through ReportsManager into a session-held list and picks one of two
 * XtraReport classes depending on a parameter. A date-change handler keeps the end date within one
 * month-length span of the start.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using track.resources.Resources.Localization;
using track.application;
using track.application.ReportViewModel;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.application.Interfaces;
using track.application.Logic;

namespace time.track_portal.PortalDev.Reports
{
    public partial class ReportWorkingHours : BasePageExtended
    {
        /// <summary>
        /// Stored in session under its own property name, so the fetched rows persist across
        /// postbacks until the next successful fetch replaces them.
        /// </summary>
        public List<DaysHoursReportViewModel> ReportWorkingHoursList
        {
            get => GetSessionValue<List<DaysHoursReportViewModel>>(nameof(ReportWorkingHoursList));
            set => SetSessionValue(nameof(ReportWorkingHoursList), value);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsWorkHours))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportWorkingHours");
                InitData();
            }
        }

        private void LoadReport()
        {
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The range is saved before the selection check, so the dates are kept as filters even
            // when no employee is chosen.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            var EmployeesReport = SelectionTree.GetSelectedNodesReportByRole();

            // An empty selection stops here with a warning and leaves the previous list in session
            // and the viewer unchanged.
            if (EmployeesReport.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            ReportWorkingHoursList = ReportsManager.WorkResume.GetWorkingHoursReport(EmployeesReport, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);

            // A null list and an empty list both hide the viewer, so an older report is not left
            // visible beside the alert.
            if (ReportWorkingHoursList == null || ReportWorkingHoursList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // The department-aware report class is used when the
            // ShowEmployeesDepartmentInAllReports parameter is set. Apart from the class, both
            // branches feed the viewer the same way.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                var report = new EmployeesWorkHoursXtraReportVhWithDepartment(TimeTrackLogic.Logic);
                report.AddData(ReportWorkingHoursList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
            }
            else
            {
                EmployeesWorkHoursXtraReportVh report = new EmployeesWorkHoursXtraReportVh(TimeTrackLogic.Logic);
                report.AddData(ReportWorkingHoursList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
            }
        }

        private void loadLanguageResources()
        {
            //Breadcrumb
            UpdateBreadcrumbText(Resx.Reports, Resx.ReportWorkingHours);

            SetActiveMenuItems("ParentReports", "ReportWorkingHours");

            //page
            PageHeaderLabel.Text = Resx.ReportWorkingHours;
            ASPxLabelEmployee.Text = Resx.Employees + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }

        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelEmployee.Visible = false;
            }

            //Dates
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            LoadReport();
        }

        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            // maxAdd is the length of the start month minus one. For example, a start on the 5th
            // of a 30-day month gives 29, which caps the end at the 4th of the next month.
            int maxAdd = DateTime.DaysInMonth(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month) - 1;

            // If the start is after the end, the end moves to start plus maxAdd. An end beyond
            // that cap is pulled back to it, and any end inside the window is left alone.
            if (ASPxDateEditStartDate.Date.CompareTo(ASPxDateEditEndDate.Date) > 0)
                ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(maxAdd);
            else if (ASPxDateEditStartDate.Date.AddDays(maxAdd).CompareTo(ASPxDateEditEndDate.Date) < 0)
                ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(maxAdd);
        }
    }
}
