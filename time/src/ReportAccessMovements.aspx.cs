/*
 * Builds a movements report for a user-chosen date range with no device filter. Page_Load checks
 * access, localizes the labels, and runs InitData on the first request only. InitData hides the
 * employee tree for users limited to their own data and fills the dates from the employee's saved
 * filters. On the button click, the handler queries the movements, stores them in session and
 * opens the report in the document viewer.
 */
using System;
using System.Collections.Generic;
using track.domain;
using track.domain.Constants;
using DevExpress.XtraReports.Web;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using track.application.Dtos.Reports;

public partial class ReportAccessMovements : BasePageExtended {

    #region memorypersist
    public List<ReportAccessMovementsDto> ReportAccessMovementsList {
        get { return GetSessionValue<List<ReportAccessMovementsDto>>("ReportAccessMovementsList"); }
        set { SetSessionValue("ReportAccessMovementsList", value); }
    }
    #endregion


    #region events

    private void Page_Load(object sender, EventArgs e) {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessReportsMovements))
            return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack) {

            this.AddViewPageAudit("IndividualDetails");

            InitData();
        }
    }

    #endregion

    #region events

    private void loadLanguageResources() {

        //labels
        PageHeaderLabel.Text = Resx.Movements;
        base.UpdateBreadcrumbText(Resx.Reports, PageHeaderLabel.Text);
        this.SetActiveMenuItems("ParentReports","ReportAccessMovements");
        ASPxLabelEmployee.Text = Resx.Employees + ":";
        ASPxButtonReport.Text = Resx.SeeReport;

    }

    private void InitData() {


        // For own-data roles the tree and its label are hidden because the click handler then uses
        // IdEmployeeList and ignores any tree selection.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool) {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        } 
        ASPxDateEditStartDate.Date = Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = Logic.EmployeeDetails.EndDateFilters;
    }


    /// <summary>
    /// Unlike the device-based pages, no selection is checked first; an empty tree selection goes
    /// straight to the repository.
    /// </summary>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e) {
        try {
            
            // valores para el time tracking
            DateTime dtProcessStartDay = ASPxDateEditStartDate.Date.Date;
            // The start is midnight of the chosen start date, and the end bound comes from
            // GetEndDay applied to the chosen end date.
            DateTime dtProcessEndDay = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            // The session list is replaced before the count check, so an empty result also
            // overwrites the previous report.
            ReportAccessMovementsList = Logic.ReportRepository.GetReportAccessMovementsListDto(Logic.EmployeeDetails.Role.OnlyIsDataBool ? Logic.EmployeeDetails.IdEmployeeList : SelectionTree.GetSelectedEmployees(),
            dtProcessStartDay, dtProcessEndDay);

            if (ReportAccessMovementsList.Count == 0) { ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Warning"); return; }

            XtraReportAccessAllMovements report = new XtraReportAccessAllMovements(Logic);
            // This report receives the two DateTime bounds themselves rather than a preformatted
            // period string.
            report.addData(ReportAccessMovementsList, dtProcessStartDay, dtProcessEndDay, BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(source);
        }
        catch (Exception ex) { AppLog.Log.Error("", ex); }

    }
    #endregion

}
