/*
 * Produces a report of employee movements over a date range. Page_Load checks access for the
 * movements function, sets the labels and, on the first request, seeds the date editors from the
 * stored filters. On a click the handler rejects a start date later than the end date and stores
 * both dates back. It then fetches movement view models for either the user's own report list or
 * the tree selection, keeps them in ReportEmployeeMovimentsList and renders them through
 * EmplTratedMovsXtraReport.
 */
using System;
using System.Collections.Generic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using track.application.Reporting;
using track.application.ReportViewModel;

public class ReportEmployeeMoviments : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region Properties

    /// <summary>
    /// Stored through GetSessionValue/SetSessionValue under a fixed key, so it outlives the
    /// request. Each click overwrites it, including with an empty or null result.
    /// </summary>
    public List<EmployeeMovimentsReportViewModel> ReportEmployeeMovimentsList
    {
        get { return this.GetSessionValue<List<EmployeeMovimentsReportViewModel>>("ReportEmployeeMovimentsList"); }
        set { this.SetSessionValue("ReportEmployeeMovimentsList", value); }
    }

    #endregion Properties

    #region Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
        {
            return;
        }

        this.loadLanguageResources();

        if (!this.IsCallback && !this.IsPostBack)
        {
            this.AddViewPageAudit("ReportMoviments");
            this.InitData();
        }
    }

    #endregion Methods

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.Employees, Resx.ReportMoviments);
        this.SetActiveMenuItems("ParentEmployees", "ReportMoviments");
        this.PageHeaderLabel.Text = Resx.ReportMoviments;
        this.ASPxLabel1.Text = Resx.Employees + ":";
        this.ASPxLabel3.Text = Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.GenerateReport;
    }

    private void InitData()
    {
        // Data-only users see no department tree or employees label, because the click handler
        // then uses their own EmployeeReportList.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }

        // These are the same filter properties that the other report pages write, so this page
        // opens on the range last used there.
        this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        if (this.ASPxDateEdit1.Date > this.ASPxDateEdit2.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // Stored only after the order check passes.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

        // The query receives the full date values from the editors, without trimming either one.
        this.ReportEmployeeMovimentsList = ReportsManager.Employee.GetEmployeeMovimentsReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? this.EmployeeDetails.EmployeeReportList : this.SelectionTree.GetSelectedNodesReport(), this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date);

        // Null or empty results hide the viewer and show an info alert instead of rendering.
        if (this.ReportEmployeeMovimentsList == null || this.ReportEmployeeMovimentsList.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        EmplTratedMovsXtraReport report = new EmplTratedMovsXtraReport(TimeTrackLogic.Logic);
        // The start date's time part is dropped with .Date (10:30 becomes 00:00), and the end date
        // passes through AppConstants.GetEndDay before it reaches the report.
        report.AddData(this.ReportEmployeeMovimentsList, this.ASPxDateEdit1.Date.Date, AppConstants.GetEndDay(this.ASPxDateEdit2.Date), TimeTrackLogic.BrandConfig);

        this.ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb rptSource = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(rptSource);
    }
}
