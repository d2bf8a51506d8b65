/*
 * Generates the scales report for a set of employees over a date range. Page_Load checks access,
 * then on the first request only localizes the labels, audits the view and runs InitData. InitData
 * hides the employee picker for own-data roles and fills both dates from the filters shared on
 * Logic.EmployeeDetails. The generate button validates the range and the selection, stores
 * normalized dates back into those filters and queries the report repository with them. It keeps
 * the rows in session and opens an EmployeesScalesXtraReport in the viewer, with a period text
 * formatted from the stored filters.
 */
using System;
using DevExpress.Web;
using track.resources.Resources.Localization;
using track.domain;
using System.Web.UI;
using System.Collections.Generic;
using track.application.Helpers;
using track.application.ReportViewModel;
using track.domain.Constants;
using track.infrastructure.reporting.XtraReports;
using DevExpress.XtraReports.Web;
using Resources = track.resources.Resources;

public partial class ReportEmployeesScales : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Session-backed under a fixed key, so the rows survive the postback that opens the report.
    /// </summary>
    public List<ScaleReportViewModel> ReportEmployeesScalesList
    {
        get { return GetSessionValue<List<ScaleReportViewModel>>("ReportEmployeesScalesList"); }
        set { SetSessionValue("ReportEmployeesScalesList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Uses the access check without a function identifier; a failure skips the rest of the
        // load.
        if (!ValidateUserAccess()) return;
        // Localization, audit and defaults run only on the first request.
        if (!IsCallback && !IsPostBack)
        {
            loadLanguageResources();
            AddViewPageAudit("Scales", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.Scales);
        SetActiveMenuItems("ParentSchedules", "ReportEmployeesScales");

        PageHeaderLabel.Text = Resources.Localization.Resx.Scales;

        ASPxLabelEmployees.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }

    private void InitData()
    {
        // Own-data roles lose the tree, its node dropdown and the label; their employees come from
        // EmployeeDetails in the click handler.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployees.Visible = false;
        }

        ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A reversed range is refused with an error and nothing is stored; equal dates pass.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // Users limited to their own data, whose tree is hidden, get their own employee; others the tree's.
        List<Guid> idEmployeeList = Logic.EmployeeDetails.Role.OnlyIsDataBool ? Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees();

        // An empty own-data list is refused the same way as an empty tree selection.
        if (idEmployeeList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
            return;
        }

        // The start is cut to its date part and the end is passed through GetEndDay. Both are
        // stored before the repository query, which reads its range from EmployeeDetails' filters.
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date.Date;
        Logic.EmployeeDetails.EndDateFilters = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

        this.ReportEmployeesScalesList = Logic.ReportRepository.GetScaleReportViewModelList(idEmployeeList, EmployeeDetails.StartDateFilters, EmployeeDetails.EndDateFilters);

        // Null and empty results hide the viewer and show an info notice instead of an empty
        // report.
        if (this.ReportEmployeesScalesList == null || this.ReportEmployeesScalesList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // The period is formatted from the stored filters rather than the date fields, so its end
        // shows GetEndDay's result for the chosen end date.
        var strPeriod = DateTimeHelper.DateTimeToStringToShowToUser(EmployeeDetails.StartDateFilters) + " - " + DateTimeHelper.DateTimeToStringToShowToUser(EmployeeDetails.EndDateFilters);
        var report = new EmployeesScalesXtraReport(Logic);
        report.AddReportData(ReportEmployeesScalesList, strPeriod, Resources.Localization.Resx.Scales, BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;

        // The report is wrapped in a cached source before the viewer opens it.
        var cachedReport = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(cachedReport);
    }

}
