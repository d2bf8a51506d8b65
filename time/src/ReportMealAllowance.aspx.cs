/*
 * Runs a meal allowance report over a start and end date. Page_Load checks access and sets labels
 * on every request. On the first non-postback, non-callback request it logs the view and calls
 * InitData, which hides the employee tree for users whose role has OnlyIsDataBool. InitData also
 * fills both date fields from the filter dates on EmployeeDetails. The click handler stores the
 * picked dates as filters on TimeTrackLogic.Logic.EmployeeDetails, fetches one view model for the
 * chosen employees and range, and keeps it in session. It then alerts when the model has no rows,
 * or opens an XtraReportMealAllowance that also shows the company name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportMealAllowance : BasePageExtended
{
    #region Session Param

    /// <summary>
    /// Holds a single view model rather than a list, stored in session under the key
    /// ReportMealAllowanceList; emptiness is judged by its Rows count.
    /// </summary>
    public MealAllowanceReportViewModel ReportMealAllowanceList
    {
        get { return GetSessionValue<MealAllowanceReportViewModel>("ReportMealAllowanceList"); }
        set { SetSessionValue("ReportMealAllowanceList", value); }
    }

    #endregion

    #region Events

    #region Page_Load

    /// <summary>
    /// A failed access check returns before anything else runs.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validate page access
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        // Defaults are applied only on the first plain request, so postbacks keep the dates the
        // user typed.
        if (!IsCallback && !IsPostBack)
        {
            // Do logic for add Access to PageView
            AddViewPageAudit("MealAllowance");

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
        UpdateBreadcrumbText(Resx.Employees, Resx.MealAllowance);
        SetActiveMenuItems("ParentEmployees", "MealAllowance");
        PageHeaderLabel.Text = Resx.MealAllowance;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabelStartDate.Text = Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resx.EndDate + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    /// <summary>
    /// Initial data for UI
    /// </summary>
    private void InitData()
    {
        // With this role flag set, the picker is hidden and the click handler uses
        // EmployeeDetails.IdEmployeeList.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Both fields start from saved filter dates on EmployeeDetails rather than from today.
        ASPxDateEditStartDate.Date = EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = EmployeeDetails.EndDateFilters;
    }

    /// <summary>
    /// ButtonGenerateReport_Click
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The picked range is stored before the fetch, so it is kept even when the report turns
        // out empty.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        // The employee source follows the same role flag that InitData used to hide the tree.
        List<Guid> selEmpList = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees();

        // Both picked dates are passed as they are, together with the chosen employee ids.
        ReportMealAllowanceList = ReportsManager.Employee.GetMealAllowanceReport(
            selEmpList,
            ASPxDateEditStartDate.Date,
            ASPxDateEditEndDate.Date);

        // The null test comes first, so Rows is never read on a null model; either case hides the
        // viewer and shows an info alert.
        if (ReportMealAllowanceList == null || ReportMealAllowanceList.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        track.infrastructure.reporting.XtraReports.XtraReportMealAllowance xtraReport = new track.infrastructure.reporting.XtraReports.XtraReportMealAllowance(TimeTrackLogic.Logic);
        // AddData receives both dates separately, the company name from the parameters DTO, and
        // the brand settings.
        xtraReport.AddData(
            ReportMealAllowanceList,
            ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date,
            TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb and opened in the viewer.
        DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
    }
    #endregion
}
