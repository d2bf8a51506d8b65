/*
 * Builds an hours-per-task report for the tasks picked in the selection tree over a date range,
 * optionally with per-employee detail, and shows it in a DevExpress web document viewer. Page_Load
 * checks licence and access, sets labels on every request and, on the first load only, audits the
 * view and sets default dates. ButtonGenerateReport_Click validates the range, stores the result
 * in session through ReportTaskManagementList and renders an EmplOutServiceTasksXtraReport. Unlike
 * the employee reports, nothing here is hidden by role.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using track.application;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


using DevExpress.XtraPrinting;
using System.Net.NetworkInformation;
using System.Web.UI.WebControls;
using track.infrastructure.notifications;
using track.domain.Enums;
using track.application.Dtos;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;
using track.domain.Constants;
using Resources = track.resources.Resources.Localization.Resx;

public partial class ReportTaskManagement : BasePageExtended
{
    /// <summary>
    /// Backed by session state under a fixed key, so the result survives postbacks.
    /// </summary>
    public TaskManagementReportViewModel ReportTaskManagementList
    {
        get { return GetSessionValue<TaskManagementReportViewModel>("ReportTaskManagementList"); }
        set { SetSessionValue("ReportTaskManagementList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        bool? hasLicence = TimeTrackLogic?.fLicence?.ModuleTaskManagement;
        if (!ValidateUserAccess(module: hasLicence)) return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursPerTask");
            InitData();
        }

    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.TaskManagement, Resources.HoursPerTask);
        SetActiveMenuItems("ParentTaskManagement", "HoursPerTask");

        PageHeaderLabel.Text = Resources.HoursPerTask;
        ASPxLabelStartDate.Text = Resources.StartDate + ":";
        // ASPxLabelDep carries the task caption for the selection tree.
        ASPxLabelDep.Text = Resources.Task + ":";
        ASPxLabelEndDate.Text = Resources.EndDate + ":";
        ASPxButtonReport.Text = Resources.SeeReport;
    }



    private void InitData()
    {
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A start after the end is rejected; equal dates pass.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }


        // Only tree nodes of type Task are sent, and the checkbox decides whether per-employee
        // detail is requested; the start is cut to midnight and the end goes through
        // AppConstants.GetEndDay.
        ReportTaskManagementList = ReportsManager.TaskManagement.GetTaskManagementReport(SelectionTree.GetSelectedNodes(TreeChildType.Task), ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date), ASPxCheckBoxShowEmployees.Checked);
        // A null or empty result hides the viewer and shows a notice instead of an empty report.
        if (ReportTaskManagementList == null || ReportTaskManagementList.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // The page title serves as the report heading, and AddData also receives the company name
        // from the parameters along with the untouched picker dates.
        EmplOutServiceTasksXtraReport report = new EmplOutServiceTasksXtraReport(TimeTrackLogic.Logic, Resources.HoursPerTask);
        report.AddData(ReportTaskManagementList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var reportSourceWeb = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
    }
}
