/*
 * Produces a movements report for employees chosen in a selection tree over a date range, shown in
 * a web document viewer. On first load, InitData seeds the date pickers from the user's saved
 * filters. It also hides the employee tree for roles flagged OnlyIsDataBool.
 * ButtonGenerateReport_Click checks the date order and fetches rows for the selected employees
 * into the session-backed ReportTaskManagementMovementsList. When nothing comes back it hides the
 * viewer and shows an alert; otherwise it builds the report and opens it in the viewer.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos;
using track.domain;
using track.domain.Constants;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;

public class ReportTaskManagementMovements : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region PROPERTIES

    /// <summary>
    /// The list of the items shown in the report
    /// </summary>
    public List<track.application.ReportViewModel.TaskManagementMovementReportViewModel> ReportTaskManagementMovementsList
    {
        // The list is kept in session under a fixed key, so it survives postbacks within the
        // user's session.
        get { return GetSessionValue<List<track.application.ReportViewModel.TaskManagementMovementReportViewModel>>("ReportTaskManagementMovementsList"); }
        set { SetSessionValue("ReportTaskManagementMovementsList", value); }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Access is checked against a specific portal function id; on failure the load stops
        // before localization.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportMoviments", "");
            InitData();
        }
    }

    /// <summary>
    /// Loads all the language files
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.TaskManagement, track.resources.Resources.Localization.Resx.ReportMoviments);
        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementMovements");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ReportMoviments;
        ASPxLabel1.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.GenerateReport;
    }

    private void InitData()
    {
        // For these roles the employee tree, its drop-down and its label are hidden, and the tree
        // is disabled, so it cannot be used to choose employees.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
        // The pickers are seeded only on first load; the click handler below does not write the
        // chosen dates back to these filters.
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A start date later than the end date is rejected before any query runs.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        var ReportRepo = TimeTrackLogic.Logic.ReportRepository;

        var emps_ids = SelectionTree.GetSelectedEmployeesByRole();
        // The start is cut to midnight of its day, while the end of the query range comes from
        // AppConstants.GetEndDay.
        ReportTaskManagementMovementsList = ReportRepo.GetTaskManagementMovementReportViewModelList(emps_ids, ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));


        // A null or empty result hides the viewer, so a report from an earlier run is not left on
        // screen, and then alerts the user.
        if(ReportTaskManagementMovementsList == null || ReportTaskManagementMovementsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        var report = new XtraReportTaskManagementMovements(TimeTrackLogic.Logic);

        // The period handed to the report ends at 23:59:59 of the chosen end day.
        report.AddData(ReportTaskManagementMovementsList,
            ASPxDateEditStartDate.Date.Date,
            ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1), TimeTrackLogic.BrandConfig);

        // Visible is set again here so that a viewer hidden by an earlier empty result is shown
        // once data exists.
        ASPxWebDocumentViewer1.Visible = true;

        var source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(source);
    }
   
}
