/*
 * Produces the accumulated salary report for one month for the chosen employees. Page_Load checks
 * access and localizes the labels. On the first request it also audits the view and runs InitData,
 * which hides the employee picker for own-data roles and defaults the month to now. The generate
 * button stores the chosen date as the shared start filter and fetches salary rows from the report
 * repository. It keeps the rows in session and shows them in the viewer, or hides the viewer with
 * a notice when there are none.
 */
using System;
using System.Collections.Generic;
using DevExpress.Web;
using track.application.ReportViewModel;
using System.Web.UI;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using DevExpress.XtraReports.Web;
using Resources = track.resources.Resources;

public partial class ReportEmployeeSalary : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Session-backed under a fixed key, so the fetched rows survive the postback that displays
    /// them.
    /// </summary>
    public List<EmployeeSalaryReportViewModel> ReportEmployeeSalaryList
    {
        get { return GetSessionValue<List<EmployeeSalaryReportViewModel>>("ReportEmployeeSalaryList"); }
        set { SetSessionValue("ReportEmployeeSalaryList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMoviments)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AccumulatedSalaryPerMonth", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.AccumulatedSalaryPerMonth);
        SetActiveMenuItems("ParentEmployees", "AccumulatedSalaryPerMonth");

        PageHeaderLabel.Text = Resources.Localization.Resx.AccumulatedSalaryPerMonth;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.Month + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;

    }


    private void InitData()
    {
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Defaults to the current moment rather than to the stored filters that the date-range
        // report pages load.
        ASPxDateEdit1.Date = DateTime.Now;

    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Only the shared start filter is updated; the end filter keeps whatever value it had.
        Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;

        // Own-data roles, whose picker is hidden, use their own employee list; everyone else uses
        // the tree's selection.
        this.ReportEmployeeSalaryList = this.Logic.ReportRepository.GetEmployeeSalaryReportViewModelList(Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), ASPxDateEdit1.Date);

        // Null and empty results get the same notice; short-circuiting keeps Count from being read
        // on a null list.
        if (this.ReportEmployeeSalaryList == null || this.ReportEmployeeSalaryList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        XtraReportSalary report = new XtraReportSalary(Logic);
        // Only the date part reaches the report, while the repository call above received the
        // value with its time.
        report.AddData(this.ReportEmployeeSalaryList, ASPxDateEdit1.Date.Date, "", BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var cachedReport = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(cachedReport);
    }


}
