/*
 * Builds the hours report for employees without a schedule over a chosen date range and employee
 * selection, shown in a DevExpress web document viewer. Page_Load checks the task-management
 * licence and access, sets labels on every request and, only on the first load, records a
 * page-view audit and runs InitData. ButtonGenerateReport_Click validates the dates, stores the
 * query result in session through ReportHoursByEmployeesWhitoutScheduleList, then either hides the
 * viewer with a notice or renders the result.
 */
using System;
using DevExpress.XtraReports.Web;
using DevExpress.XtraReports.UI;
using System.Web.UI;
using DevExpress.Web;

using track.application;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.infrastructure.reporting.XtraReports;
using DevExpress.XtraPrinting;
using track.domain.Enums;
using track.domain.Constants;
using Resources = track.resources.Resources.Localization.Resx;

public partial class ReportHoursByEmployeesWhitoutSchedule : BasePageExtended
{
    /// <summary>
    /// Backed by session state under a fixed key, so the last generated result survives postbacks.
    /// </summary>
    public EmployeeTaskManagementReportViewModel ReportHoursByEmployeesWhitoutScheduleList
    {
        get { return GetSessionValue<EmployeeTaskManagementReportViewModel>("ReportHoursByEmployeesWhitoutScheduleList"); }
        set { SetSessionValue("ReportHoursByEmployeesWhitoutScheduleList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        bool? hasLicence = TimeTrackLogic?.fLicence?.ModuleTaskManagement;
        if (!ValidateUserAccess(module: hasLicence)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursForNonScheduledEmployees");
            InitData();
        }

    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.TaskManagement, Resources.HoursForNonScheduledEmployees);
        SetActiveMenuItems("ParentTaskManagement", "ReportHoursByEmployeesWhitoutSchedule");

        PageHeaderLabel.Text = Resources.HoursForNonScheduledEmployees;

        // ASPxLabel1 captions the employee tree, ASPxLabel3 the start date and ASPxLabel2 the end
        // date; InitData hides ASPxLabel1 together with the tree.
        ASPxLabel1.Text = Resources.Employees + ":";
        ASPxLabel3.Text = Resources.StartDate + ":";
        ASPxLabel2.Text = Resources.EndDate + ":";
        ASPxButtonReport.Text = Resources.SeeReport;
    }
    private void InitData()
    {
        // With the role's OnlyIsDataBool flag set, the employee tree and its label are hidden and
        // disabled, leaving the selection to SelectionTree.GetSelectedEmployeesByRole.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Only a start after the end is rejected; equal dates are allowed.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }


        // Uses the without-schedule query with the same bounds as the scheduled report: start cut
        // to midnight, end passed through AppConstants.GetEndDay.
        ReportHoursByEmployeesWhitoutScheduleList = ReportsManager.TaskManagement.GetEmployeeTaskManagementWithoutScheduleReport(SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));
        // A null or empty result hides the viewer so no earlier report stays visible.
        if (ReportHoursByEmployeesWhitoutScheduleList == null || ReportHoursByEmployeesWhitoutScheduleList.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        // Uses the same EmplOutServiceXtraReport class as ReportHoursByEmployees, so both pages
        // share one report layout and differ only in the data passed to AddData.
        EmplOutServiceXtraReport report = new EmplOutServiceXtraReport(TimeTrackLogic.Logic);
        report.AddData(ReportHoursByEmployeesWhitoutScheduleList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var reportSourceWeb = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);


    }
}
