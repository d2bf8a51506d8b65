/*
 * Shows a detailed employee report in the DevExpress web viewer. It covers the employees picked in
 * a selection tree or, for a role limited to its own data, the employee IDs held in
 * EmployeeDetails. Page_Load checks access and localises labels, and on the first request InitData
 * hides the tree for restricted roles. The button handler fetches the rows through ReportsManager,
 * keeps them in session as ReportEmployeesList, and opens a cached report built from them.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ReportViewModel;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using Resources = track.resources.Resources;

public class ReportEmployees : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Backed by session state under the key ReportEmployeesList; each click overwrites it with the
    /// newly fetched list.
    /// </summary>
    public List<EmployeeReportViewModel> ReportEmployeesList
    {
        get { return GetSessionValue<List<EmployeeReportViewModel>>("ReportEmployeesList"); }
        set { SetSessionValue("ReportEmployeesList", value); }
    }

    void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsEmployees))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportEmployees");
            InitData();
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.ReportEmployees);
        SetActiveMenuItems("ParentEmployees", "ReportEmployees");

        PageHeaderLabel.Text = Resources.Localization.Resx.ReportEmployees;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
    }
    private void InitData()
    {
        // Restricted roles cannot pick employees, so the tree, its node drop-down and its label
        // are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Restricted roles read EmployeeDetails.IdEmployeeList, and all other roles use the tree's
        // selected employees.
        ReportEmployeesList = ReportsManager.Employee.GetEmployeeReport(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees());

        // The report also receives the signed-in username and the brand configuration, and the
        // viewer is made visible on every click.
        var report = new Report_AllEmployeesMoreDetails(TimeTrackLogic.Logic);
        report.AddData(ReportEmployeesList, TimeTrackLogic.Logic.EmployeeDetails.User.Username, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        CachedReportSourceWeb Source = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(Source);
    }
}
