/*
 * Shows accumulated training per employee for one year. Page_Load checks access and sets labels on
 * every request. The first plain request also logs the view and runs InitData, which hides the
 * employee picker for users whose role has OnlyIsDataBool and sets the date field to now. On click
 * only the year of the picked date reaches the repository, while AddData receives the date without
 * its time. Results are kept in session; a null or empty result hides the viewer and shows an
 * alert instead of opening an XtraReportTraining.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

public partial class ReportTraining : BasePageExtended
{
    #region Session Param

    /// <summary>
    /// Session-backed under the key ReportTrainingList; each click replaces it with the newest
    /// result.
    /// </summary>
    public List<TrainingReportViewModel> ReportTrainingList
    {
        get { return GetSessionValue<List<TrainingReportViewModel>>("ReportTrainingList"); }
        set { SetSessionValue("ReportTrainingList", value); }
    }

    #endregion

    #region Events

    #region Page_Load

    /// <summary>
    /// A failed access check returns before labels, audit or defaults run.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        // Validate page access
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
            return;

        loadLanguageResources();

        // Restricting this block to the first request keeps a picked date from being reset to now
        // on postback.
        if (!IsCallback && !IsPostBack)
        {
            // Do logic for add Access to PageView
            AddViewPageAudit("AccumulatedTraining");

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
        UpdateBreadcrumbText(Resx.Employees, Resx.AccumulatedTraining);
        SetActiveMenuItems("ParentEmployees", "AccumulatedTraining");
        PageHeaderLabel.Text = Resx.AccumulatedTraining;
        ASPxLabel1.Text = Resx.Employees + ":";
        // The field is labelled Year although it is a date editor; the click handler reads only
        // its Year.
        ASPxLabel3.Text = Resx.Year + ":";
        ASPxButtonReport.Text = Resx.GenerateReport;
    }

    /// <summary>
    /// Initial data for UI
    /// </summary>
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Defaulting to now means the current year is reported unless the user picks another date.
        ASPxDateEdit1.Date = DateTime.Now;
    }

    /// <summary>
    /// ButtonGenerateReport_Click
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Only the year is sent, so a day in March of year Y and a day in December of year Y give
        // the same rows.
        ReportTrainingList = TimeTrackLogic.Logic.ReportRepository.GetTrainingAccumulatedByYear(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
            ASPxDateEdit1.Date.Year);

        // Null and empty lists are treated alike; the viewer is hidden and an info alert is shown.
        if (ReportTrainingList == null || ReportTrainingList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        track.infrastructure.reporting.XtraReports.XtraReportTraining xtraReport =new track.infrastructure.reporting.XtraReports.XtraReportTraining (TimeTrackLogic.Logic);
        // AddData receives the picked date without its time, the company name from the parameters
        // DTO, and the brand settings.
        xtraReport.AddData(ReportTrainingList, ASPxDateEdit1.Date.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb and opened in the viewer.
        DevExpress.XtraReports.Web.CachedReportSourceWeb cachedReportSource = new DevExpress.XtraReports.Web.CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(cachedReportSource);
    }

    #endregion

}
