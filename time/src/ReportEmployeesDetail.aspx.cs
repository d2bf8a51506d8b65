/*
 * Generates the employee detail report, which takes only an employee selection and no dates.
 * Page_Load checks access and localizes the labels. On the first request it also audits the view
 * and hides the picker for own-data roles. The generate button fetches detail rows through
 * ReportsManager, for either the user's own employee list or the tree's selection. It keeps the
 * rows in session and opens a Report_EmployeesDetail in the viewer, or hides the viewer with a
 * notice when nothing comes back.
 */
using System;
using System.Collections.Generic;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.domain;
using System.Web.UI;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using DevExpress.XtraReports.Web;
using Resources = track.resources.Resources;

public partial class ReportEmployeesDetail : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Session-backed under a fixed key, so the rows outlive the postback that displays them.
    /// </summary>
    public List<EmployeesDetailReportViewModel> ReportEmployeesDetailList
    {
        get { return GetSessionValue<List<EmployeesDetailReportViewModel>>("ReportEmployeesDetailList"); }
        set { SetSessionValue("ReportEmployeesDetailList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // On failed access the page stops before any label is set.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsEmployeesDetails)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportDetailsEmployee", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.ReportDetailsEmployee);
        SetActiveMenuItems("ParentEmployees", "ReportDetailsEmployee");

        PageHeaderLabel.Text = Resources.Localization.Resx.ReportDetailsEmployee;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;

    }

    private void InitData()
    {
        // Only the picker's visibility changes here; this page has no date defaults to load.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }



    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {

        // Own-data roles, whose tree is hidden, take the list from EmployeeDetails; others take
        // the tree's selected employees.
        ReportEmployeesDetailList = ReportsManager.Employee.GetEmployeesDetailReport(Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees());

        // The || short-circuits, so Count is read only on a non-null list; an empty result gets
        // the same notice as null.
        if (ReportEmployeesDetailList == null || ReportEmployeesDetailList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        Report_EmployeesDetail report = new Report_EmployeesDetail(Logic);
        // The signed-in user's username goes to the report along with the rows and brand settings.
        report.AddData(ReportEmployeesDetailList, Logic.EmployeeDetails.User.Username, BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a cached source and opened in the now visible viewer.
        var cachedReport = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(cachedReport);
    }

}
