/*
 * Builds a working-days and hours report for selected employees over a start and end date. The
 * date range is shared with EmployeeDetails: InitData seeds the two date editors from its
 * StartDateFilters and EndDateFilters, and LoadReport writes the chosen dates back before
 * querying. ASPxDateEdit_DateChanged keeps the end date within one month-length of the start.
 * LoadReport stores the fetched rows in ReportWorkingDaysList and opens one of two report classes
 * in the viewer.
 */
using DevExpress.XtraReports.Web;
using time.track.framework;
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using Resources = track.resources.Resources;


public partial class ReportWorkingDays : BasePageExtended {
    /// <summary>
    /// Getter and setter share one key string; LoadReport assigns this property and then reads it
    /// back through the getter.
    /// </summary>
    public List<DaysHoursReportViewModel> ReportWorkingDaysList {
        get => GetSessionValue<List<DaysHoursReportViewModel>>("ReportWorkingDaysList");
        set => SetSessionValue("ReportWorkingDaysList", value);
    }

    #region Events

    protected void Page_Load(object sender, EventArgs e) {
        // Unlike the schedule pages, access depends only on the function identifier, with no
        // licence flag.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsWorkDays))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("ReportWorkingDays");
            InitData();
        }
    }

    private void LoadReport() {
        // Reversed ranges are rejected before anything is written, so the shared filter dates
        // never receive a start later than the end from this page.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date) {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // The dates are saved even when no employee is selected below, so a later first load of
        // the page shows them again.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        List<EmployeeReportDto> listResult = SelectionTree.GetSelectedNodesReportByRole();

        if (listResult.Count == 0) {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        ReportWorkingDaysList = ReportsManager.WorkResume.GetWorkingDaysReport(listResult, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date);

        if (ReportWorkingDaysList == null || ReportWorkingDaysList.Count == 0) {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
        } else {

            // The department parameter picks the layout; both classes take the rows, the date
            // range and the brand configuration.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports) {
                EmployeesWorkHoursWithDepartmentXtraReport report = new EmployeesWorkHoursWithDepartmentXtraReport(TimeTrackLogic.Logic);
                report.AddData(ReportWorkingDaysList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;
                var reportSource = new CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(reportSource);
            } else {
                EmployeesWorkHoursXtraReport report = new EmployeesWorkHoursXtraReport(TimeTrackLogic.Logic);
                report.AddData(ReportWorkingDaysList, ASPxDateEditStartDate.Date, ASPxDateEditEndDate.Date, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;
                var reportSource = new CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(reportSource);
            }
        }
    }
    private void loadLanguageResources() {
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ReportWorkingDays);
        SetActiveMenuItems("ParentReports", "ReportWorkingDays");
        PageHeaderLabel.Text = Resources.Localization.Resx.ReportWorkingDays;
        ASPxLabelEmployee.Text = $"{Resources.Localization.Resx.Employees}:";
        ASPxLabelEndDate.Text = $"{Resources.Localization.Resx.EndDate}:";
        ASPxLabelStartDate.Text = $"{Resources.Localization.Resx.StartDate}:";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }
    private void InitData() {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployee.Visible = false;
        }
        // Preloads the editors from the shared filter dates that LoadReport writes.
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void Button1_Click(object sender, EventArgs e) {
        LoadReport();
    }
    protected void ASPxDateEdit_DateChanged(object sender, EventArgs e) {
        // toAdd is the start month's day count minus one. A start on the 10th of a 30-day month
        // gives 29, capping the end at the 9th of the next month.
        var toAdd = DateTime.DaysInMonth(ASPxDateEditStartDate.Date.Year, ASPxDateEditStartDate.Date.Month) - 1;
        // If the end precedes the start, it is reset to start plus toAdd. Otherwise it is pulled
        // back only when it lies beyond that limit, so shorter ranges are kept.
        if (ASPxDateEditStartDate.Date.CompareTo(ASPxDateEditEndDate.Date) > 0) {
            ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(toAdd);
        } else {
            if (ASPxDateEditStartDate.Date.AddDays(toAdd) < ASPxDateEditEndDate.Date) {
                ASPxDateEditEndDate.Date = ASPxDateEditStartDate.Date.AddDays(toAdd);
            }
        }
    }

    #endregion
}
