/*
 * Builds an hours-by-employee report for a chosen date range and employee selection and shows it
 * in a DevExpress web document viewer. Page_Load checks the task-management licence and access,
 * sets labels on every request and, only on the first load, records a page-view audit and fills
 * defaults through InitData. ButtonGenerateReport_Click validates the dates and stores the query
 * result in session through ReportHoursByEmployeesList. It then either hides the viewer with a
 * notice or binds an EmplOutServiceXtraReport to it.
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

public partial class ReportHoursByEmployees : BasePageExtended
{

    /// <summary>
    /// Backed by session state under a fixed key, so the last generated result survives postbacks.
    /// </summary>
    public EmployeeTaskManagementReportViewModel ReportHoursByEmployeesList
    {
        get { return GetSessionValue<EmployeeTaskManagementReportViewModel>("ReportHoursByEmployeesList"); }
        set { SetSessionValue("ReportHoursByEmployeesList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        bool? hasLicence = TimeTrackLogic?.fLicence?.ModuleTaskManagement;
        if (!ValidateUserAccess(module: hasLicence)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursByEmployees");
            InitData();
        }

    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.TaskManagement, Resources.HoursByEmployees);
        SetActiveMenuItems("ParentTaskManagement", "HoursByEmployees");

        PageHeaderLabel.Text = Resources.HoursByEmployees;

        ASPxLabelEmployee.Text = Resources.Employees + ":";
        ASPxLabelStartDate.Text = Resources.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.EndDate + ":";
        ASPxButtonReport.Text = Resources.SeeReport;
    }

    private void InitData()
    {
        // When the role's OnlyIsDataBool flag is set, the employee tree and its label are hidden,
        // and the selection comes from SelectionTree.GetSelectedEmployeesByRole alone.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }

        // Defaults the range to the filter dates kept on EmployeeDetails, which
        // ReportTaskManagementByDepartment overwrites when it generates its report.
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates pass; only a start after the end is rejected.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }


        // The start is cut to midnight with .Date while the end date goes through
        // AppConstants.GetEndDay; the report header below receives the untouched picker values.
        ReportHoursByEmployeesList = ReportsManager.TaskManagement.GetEmployeeTaskManagementReport(SelectionTree.GetSelectedEmployeesByRole(), ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));
        // Null and empty results are handled alike, and hiding the viewer keeps an earlier report
        // from staying on screen.
        if (ReportHoursByEmployeesList == null || ReportHoursByEmployeesList.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        EmplOutServiceXtraReport report = new EmplOutServiceXtraReport(TimeTrackLogic.Logic);
        report.AddData(ReportHoursByEmployeesList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // CachedReportSourceWeb wraps the built report for the viewer, which was made visible
        // first so it can render.
        var reportSourceWeb = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
    }
}
