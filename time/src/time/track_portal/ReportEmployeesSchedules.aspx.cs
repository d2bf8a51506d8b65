/*
 * Serves a page that builds a schedules report for chosen employees over a date range and shows it
 * in a DevExpress web document viewer. Page_Load checks one function right, localizes the labels
 * on every request and, on the first load, calls InitData. InitData hides the employee tree for
 * data-only roles and restores the date range from the shared EmployeeDetails filters.
 * ButtonGenerateReport_Click validates and stores the range, fetches rows from ReportsManager and
 * keeps them in session state. It then opens the report, or hides the viewer with an alert when
 * the list is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal
{
    public partial class ReportEmployeesSchedules : BasePageExtended
    {
        /// <summary>
        /// The last generated rows are held in session under a fixed key, so they outlive the
        /// request; each click replaces them, including with null or an empty list.
        /// </summary>
        public List<EmployeesSchedulesReportViewModel> ReportEmployeesSchedulesList
        {
            get => GetSessionValue<List<EmployeesSchedulesReportViewModel>>("ReportEmployeesSchedulesList");
            set => SetSessionValue("ReportEmployeesSchedulesList", value);
        }
        #region "Page Load"
        private void Page_Load(object sender, EventArgs e)
        {
            // Unlike the proof-of-life pages, this check passes no licence module.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsEmployeesResume))
                return;

            loadLanguageResources();

            if (IsCallback || IsPostBack) return;
            
            AddViewPageAudit("ReportSummaryEmployees");
            InitData();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.ReportSummaryEmployees);
            SetActiveMenuItems("ParentEmployees", "ReportSummaryEmployees");
            
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportSummaryEmployees;

            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
        }

        /// <summary>
        /// Runs on the first request only. Users whose role has OnlyIsDataBool set cannot use the
        /// department tree, so the tree, its dropdown and its label are disabled or hidden; the
        /// click handler then ignores the tree for them.
        /// </summary>
        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }
            
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        }
        #endregion

        #region "Buttons"
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {

            //Validate start and end date
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The range is saved before querying, so it persists for this and other pages even
            // when no rows are found.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            
            // Restricted roles report on EmployeeDetails.EmployeeReportList, others on the tree
            // selection. The picker dates are passed with their time parts, without the whole-day
            // widening used by the proof-of-life pages.
            ReportEmployeesSchedulesList = ReportsManager.Employee.GetEmployeesSchedulesReport(
                TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? 
                    EmployeeDetails.EmployeeReportList : 
                    SelectionTree.GetSelectedNodesReport(), 
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date);

            if (ReportEmployeesSchedulesList == null || ReportEmployeesSchedulesList.Count == 0)
            {
                // Hiding the viewer keeps an earlier report from showing next to the no-data
                // alert.
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            var report = new XtraReportEmployeesSchedules(TimeTrackLogic.Logic);

            // The heading joins both dates, formatted yyyy-MM-dd, with the localized word "To".
            var range = ASPxDateEdit1.Date.ToString("yyyy-MM-dd") + " "
                + Resources.Localization.Resx.To + " "
                + ASPxDateEdit2.Date.ToString("yyyy-MM-dd");

            report.AddData(ReportEmployeesSchedulesList, range, Resources.Localization.Resx.Details, TimeTrackLogic.BrandConfig);



            ASPxWebDocumentViewer1.Visible = true;
            // The filled report is handed to the viewer through a cached web report source.
            var reportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSource);
        }
        #endregion
    }
}
