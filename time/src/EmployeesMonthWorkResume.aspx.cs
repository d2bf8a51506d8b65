/*
 * Builds the monthly work summary report for the employees picked in a selection tree, over a
 * start and end date. Page_Load checks access and localizes the labels. On the first request only,
 * it also audits the view and fills both dates from the filters kept on Logic.EmployeeDetails. The
 * report button runs LoadReport, which validates the range and the selection, saves the dates back
 * into those shared filters, fetches the data through ReportsManager, keeps it in session and
 * opens it in the document viewer. The date-change handler keeps the end date from falling before
 * the start.
 */
using System;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;
using track.domain;
using System.Web.UI;
using track.infrastructure.reporting.XtraReports;
using DevExpress.XtraReports.Web;
using Resources = track.resources.Resources;

public partial class EmployeesMonthWorkResume : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelEmployee;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Held in session under a fixed key, so the fetched summary outlives the postback. LoadReport
    /// sets it and reads it straight back for the empty check and for the report.
    /// </summary>
    public MonthResumeReportViewModel EmployeesMonthWorkResumeList
    {
        get { return GetSessionValue<MonthResumeReportViewModel>("EmployeesMonthWorkResumeList"); }
        set { SetSessionValue("EmployeesMonthWorkResumeList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // When access fails the page stops here, so no text is localized and nothing is loaded.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMonthResume)) return;
        loadLanguageResources();
        // Only the first request runs the audit and InitData, so postbacks keep the dates the user
        // typed instead of resetting them to the stored filters.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportMonthlySummary", "");
            InitData();
        }
    }

    private void LoadReport()
    {
        // A reversed range is refused before anything is stored; equal dates pass as a one-day
        // range.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // The dates are stored in the shared filters before the selection is checked. They stay
        // set even when no employee is chosen, and the other report pages read them back in their
        // InitData.
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        var employeeReportDtoList = SelectionTree.GetSelectedNodesReportByRole();

        if (employeeReportDtoList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
            return;
        }

        EmployeesMonthWorkResumeList = ReportsManager.WorkResume.GetMonthResumeWithExtraHoursReport(employeeReportDtoList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);
        // The || short-circuits, so Employees is read only when the model is not null. An empty
        // result also hides the viewer, so a report generated earlier is not left on screen.
        if (EmployeesMonthWorkResumeList == null || EmployeesMonthWorkResumeList.Employees.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // The report is filled from the model just stored, the range, the localized title and the
        // brand settings. It is then wrapped in a cached source for the viewer.
        RelEmplMonthWorkResume report = new RelEmplMonthWorkResume(Logic);
        report.AddData(EmployeesMonthWorkResumeList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, Resources.Localization.Resx.MonthlySummary , BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var cachedReport = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(cachedReport);
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ReportMonthlySummary);
        SetActiveMenuItems("ParentReports", "ReportMonthlySummary");

        PageHeaderLabel.Text = Resources.Localization.Resx.ReportMonthlySummary;
        ASPxLabelEmployee.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }

    private void InitData()
    {
        // For own-data roles the tree, its node dropdown and the label are hidden. LoadReport
        // still reads the tree through GetSelectedNodesReportByRole.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
        ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        LoadReport();
    }

    protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
    {
        // Moves the end forward instead of rejecting the change. For example, start on the 10th
        // and end on the 5th gives an end on the 10th; an end on or after the start is left alone.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date;
        }
    }
}
