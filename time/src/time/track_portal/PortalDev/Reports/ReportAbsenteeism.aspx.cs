/*
 * Serves a page that builds an absenteeism report for the chosen employees over a date range and
 * shows it in a DevExpress web document viewer. Page_Load checks access and sets the localized
 * labels on every request, but fills the date pickers from the saved filters only on the first
 * load. The report button validates the range and saves it back as the filters. It then fetches
 * data through ReportsManager into a session-held result and passes it to GenerateReport, which
 * builds the XtraReport or shows an info alert when nothing came back.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.infrastructure.reporting.XtraReports;
using track.application;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Logic;
using track.application.ReportViewModel;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.PortalDev.Reports
{
    public partial class ReportAbsenteeism : BasePageExtended
    {
        /// <summary>
        /// Kept in session under its own property name, so the last fetched result survives
        /// postbacks. It stays null until the report button has run once.
        /// </summary>
        public AbsenteeismReportResult ReportAbsenteeismList
        {
            get => GetSessionValue<AbsenteeismReportResult>(nameof(ReportAbsenteeismList));
            set => SetSessionValue(nameof(ReportAbsenteeismList), value);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsBalance))
                return;

            loadLanguageResources();

            // Callbacks and postbacks skip this block, so the dates the user picked are not
            // overwritten with the stored filters.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Absenteeism");
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            //Breadcrumb
            UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.Absenteeism);

            SetActiveMenuItems("ParentAbsencesVacations", "Absenteeism");

            //page
            PageHeaderLabel.Text = Resx.Absenteeism;
            ASPxLabel1.Text = Resx.Employees + ":";
            ASPxLabel3.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.EndDate + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }

        private void InitData()
        {
            // When the role's OnlyIsDataBool flag is set, the employee tree and its label are
            // hidden, because the click handler then takes the employee list from EmployeeDetails
            // instead of the tree.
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

        private void GenerateReport()
        {
            // A null result and an empty result both hide the viewer, so a report from an earlier
            // click is not left on screen beside the alert.
            if (ReportAbsenteeismList == null || ReportAbsenteeismList.Items.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            AbsenteeismXtraReport report = new AbsenteeismXtraReport(TimeTrackLogic.Logic);
            report.AddData(ReportAbsenteeismList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saving the range here makes InitData start from these dates on the next fresh load
            // of a page that reads the same filters.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            var employeesList = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool
                ? EmployeeDetails.IdEmployeeList
                : SelectionTree.GetSelectedEmployees();

            ReportAbsenteeismList = ReportsManager.Absence.GetAbsenteeismReport(employeesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date);

            GenerateReport();
        }
    }
}
