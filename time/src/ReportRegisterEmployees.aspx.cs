/*
 * Runs an employee registration report that takes only a set of employees and no date. Page_Load
 * checks access and localizes labels on every request. On the first non-callback, non-postback
 * request it logs the view and calls InitData, which hides the employee tree for users whose role
 * has OnlyIsDataBool. On click the repository returns rows for either the user's own employee ids
 * or the tree selection. These are stored in session and, if any exist, bound to an
 * EmplRegisterXtraReport and shown in the viewer; otherwise the viewer is hidden and an info alert
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportRegisterEmployees : BasePageExtended
{
    #region Session Param

    /// <summary>
    /// Session-backed under the key ReportRegisterEmployeesList; each click replaces it with the
    /// latest fetch, including a null or empty one.
    /// </summary>
    public List<RegisterEmployeesReportViewModel> ReportRegisterEmployeesList
    {
        get { return GetSessionValue<List<RegisterEmployeesReportViewModel>>("ReportRegisterEmployeesList"); }
        set { SetSessionValue("ReportRegisterEmployeesList", value); }
    }

    #endregion

    #region Events

    #region Page_Load

    /// <summary>
    /// Access is validated first; on failure nothing else on the page is set up.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validate page access
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        // The audit entry and InitData run once, on the first plain request, not on postbacks or
        // callbacks.
        if (!IsCallback && !IsPostBack)
        {
            // Do logic for add Access to PageView
            AddViewPageAudit("EmployeeRegistration");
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
        UpdateBreadcrumbText(Resx.Employees, Resx.EmployeeRegistration);
        SetActiveMenuItems("ParentEmployees", "EmployeeRegistration");
        PageHeaderLabel.Text = Resx.EmployeeRegistration;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    /// <summary>
    /// Initial data for UI
    /// </summary>
    private void InitData()
    {
        // With no date field to default, InitData only hides the picker for restricted users.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
    }

    /// <summary>
    /// ButtonGenerateReport_Click
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The repository takes only employee ids, chosen by the same role flag as in InitData.
        ReportRegisterEmployeesList = TimeTrackLogic.Logic.ReportRepository.GetRegisterEmployeesReport(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees());

        // Null and empty results both hide the viewer, so no earlier report is left showing.
        if (ReportRegisterEmployeesList == null || ReportRegisterEmployeesList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        track.infrastructure.reporting.XtraReports.EmplRegisterXtraReport xtraReport = new track.infrastructure.reporting.XtraReports.EmplRegisterXtraReport(TimeTrackLogic.Logic);
        // AddData here takes only the rows and the brand settings, with no date or title.
        xtraReport.AddData(ReportRegisterEmployeesList, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb and opened in the now-visible viewer.
        DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
    }

    #endregion

}
