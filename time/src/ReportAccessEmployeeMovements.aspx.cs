/*
 * Shows an employee movement report for a date range. Page_Load validates access, sets labels on
 * every request, and on the first request audits the view and runs InitData. InitData hides the
 * selection tree when the role's OnlyIsDataBool flag is set, then loads the default dates. On
 * click, the flag picks the employee IDs. The repository returns movement rows, which are kept in
 * session and passed to an XtraReport opened in the document viewer.
 */
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using TimeLogic;
using track.application.Dtos.Reports;
using track.domain.Constants;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

public partial class ReportAccessEmployeeMovements : BasePageExtended
{
    /// <summary>
    /// The fixed session key means each run replaces the earlier result.
    /// </summary>
    public List<ReportAccessEmployeeMovementsDto> ReportAccessEmployeeMovementsList
    {
        get { return GetSessionValue<List<ReportAccessEmployeeMovementsDto>>("ReportAccessEmployeeMovementsList"); }
        set { SetSessionValue("ReportAccessEmployeeMovementsList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // Verifica se o usuário tem acesso à página
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionsPortalAccessReportsEmployeessAccess))
            return;

        // Continua com o comportamento atual
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("IndividualDetails", "");
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.HitsEmployees;
        UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentReports", "ReportAccessEmployeeMovements");

        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // With the flag set, the tree is hidden, because the IDs then come from the employee
        // details instead.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // The start is truncated to midnight, and the end goes through GetEndDay.
            DateTime intialDate = ASPxDateEditStartDate.Date.Date;
            DateTime finalDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);


            // The tree selection is not checked for being empty here. An empty ID list goes to the
            // repository, and an empty result leads to the alert below.
            ReportAccessEmployeeMovementsList = TimeTrackLogic.Logic.ReportRepository.GetReportAccessEmployeeMovementsListDto(TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? TimeTrackLogic.Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(), intialDate, finalDate);

            if (ReportAccessEmployeeMovementsList.Count == 0)
            {
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning");
                return;
            }

            XtraReportAccessEmployeeMovements report = new XtraReportAccessEmployeeMovements(TimeTrackLogic.Logic);
            // The subtitle joins both queried dates in yyyy-MM-dd form.
            report.addReportData(ReportAccessEmployeeMovementsList, intialDate.ToString("yyyy-MM-dd") + " - " + finalDate.ToString("yyyy-MM-dd"), TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            CachedReportSourceWeb CachedReportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(CachedReportSource);
        }
        catch (Exception ex)
        {
            // Errors are logged with an empty message, and no alert is shown.
            AppLog.Log.Error("", ex);
        }

    }
}
