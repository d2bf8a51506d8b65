/*
 * Runs a career function report page. On every request Page_Load checks access and sets localized
 * labels. On the first request that is neither a postback nor a callback, it also logs a page view
 * and calls InitData, which sets the date to now and hides the employee tree when the role has
 * OnlyIsDataBool set. Clicking generate fetches rows for the user's own report list or for the
 * tree's selected nodes at the picked date, and keeps them in session. It then either shows an
 * info alert or opens an XtraReportCareerFunction in the document viewer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportCareerFunction : BasePageExtended
{
    #region Session Param

    /// <summary>
    /// Backed by session state under the key ReportCareerFunctionList, so the rows outlive the
    /// request; each click overwrites it with the new result, including a null or empty one.
    /// </summary>
    public List<CareerFunctionReportViewModel> ReportCareerFunctionList
    {
        get { return GetSessionValue<List<CareerFunctionReportViewModel>>("ReportCareerFunctionList"); }
        set { SetSessionValue("ReportCareerFunctionList", value); }
    }

    #endregion

    #region Events

    #region Page_Load

    /// <summary>
    /// If ValidateUserAccess fails, the method returns before labels, audit or defaults are
    /// touched.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validate page access
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;

        // Called before the postback check, so labels are set again on every postback and callback
        // too.
        loadLanguageResources();

        // Limited to the first plain request, so a postback neither logs a second view nor resets
        // a date the user already picked.
        if (!IsCallback && !IsPostBack)
        {
            // Do logic for add Access to PageView
            AddViewPageAudit("ProfessionalCategory");

            InitData();
        }
    }

    #endregion

    #endregion

    #region Methods

    /// <summary>
    /// Loads all labels and field names according with the current language.
    /// </summary>
    private void loadLanguageResources()
    {
        // Set breadcrumb text
        UpdateBreadcrumbText(Resx.Employees, Resx.ProfessionalCategory);
        SetActiveMenuItems("ParentEmployees", "ProfessionalCategory");
        PageHeaderLabel.Text = Resx.ProfessionalCategory;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.Date + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    /// <summary>
    /// Initial data for UI
    /// </summary>
    private void InitData()
    {
        // With this role flag set the user gets no employee picker, and the click handler uses
        // EmployeeDetails.EmployeeReportList instead of the tree selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        ASPxDateEdit1.Date = DateTime.Now;
    }

    /// <summary>
    /// ButtonGenerateReport_Click
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The same role flag that hid the tree in InitData picks the employee source here, so both
        // stay in step.
        ReportCareerFunctionList = ReportsManager.Employee.GetCareerFunctionReport(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList : SelectionTree.GetSelectedNodesReport(),
            ASPxDateEdit1.Date);

        // Null and empty results are treated alike; the viewer is hidden so a report from an
        // earlier click does not stay on screen.
        if (ReportCareerFunctionList == null || ReportCareerFunctionList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        track.infrastructure.reporting.XtraReports.XtraReportCareerFunction xtraReport = new track.infrastructure.reporting.XtraReports.XtraReportCareerFunction(TimeTrackLogic.Logic);
        // The report receives the picked date with its time part removed, plus the brand settings.
        xtraReport.AddData(ReportCareerFunctionList, ASPxDateEdit1.Date.Date, "", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb before the now-visible viewer opens it.
        DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
    }

    #endregion

}
