/*
 * Builds a yearly schedule report for the employees picked in SelectionTree. Page_Load checks
 * access and then, only on the first request, sets localized labels, records the page view and
 * binds the year combo. ButtonGerar_Click queries the schedule for the selected year and keeps it
 * in ReportEmployeesScheduleYearList. It then opens an EmployeesYearSchedulesXtraReport built from
 * that data in the document viewer.
 */
using DevExpress.XtraReports.Web;
using time.track.framework;
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.reporting.XtraReports;
using Resources = track.resources.Resources;
using track.domain.Entities;

public partial class ReportEmployeesScheduleYear : BasePageExtended {

    /// <summary>
    /// Getter and setter share one key string; ButtonGerar_Click assigns this property and then
    /// reads it back through the getter.
    /// </summary>
    public ScheduleByYearReportViewModel ReportEmployeesScheduleYearList {
        get => GetSessionValue<ScheduleByYearReportViewModel>("ReportEmployeesScheduleYearList");
        set => SetSessionValue("ReportEmployeesScheduleYearList", value);
    }

    #region Events

    protected void Page_Load(object sender, EventArgs e) {
        // If IsCloud() returns true, access needs only the function identifier. Otherwise the
        // licence's ModuleScales flag must also be true.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsYearScale, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleScales ?? false) : true))
            return;

        // Label texts are set only inside this first-request block, not on postbacks or callbacks.
        if (!IsCallback && !IsPostBack) {
            loadLanguageResources();
            AddViewPageAudit("ReportYearScale");
            InitData();
        }
    }
    private void loadLanguageResources() {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.ReportYearScale);
        SetActiveMenuItems("ParentSchedules", "ReportYearScale");
        PageHeaderLabel.Text = Resources.Localization.Resx.ReportYearScale;
        ASPxLabelEmployees.Text = $"{Resources.Localization.Resx.Employees}:";
        ASPxLabelYear.Text = $"{Resources.Localization.Resx.Year}:";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }
    private void InitData() {
        // With the role's OnlyIsDataBool flag set, the employee tree, node dropdown and employees
        // label are disabled or hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelEmployees.Visible = false;
        }
        LoadDataComboBoxYear();
    }
    protected void ButtonGerar_Click(object sender, EventArgs e) {
        List<EmployeeReportDto> listResult = SelectionTree.GetSelectedNodesReportByRole();

        if (listResult.Count == 0) {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // Besides the selected employees, only the year value and the vacations checkbox state go
        // into the query.
        ReportEmployeesScheduleYearList = ReportsManager.Schedule.GetScheduleByYearReport(listResult, ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxCheckBoxShowScheduleOnVacations.Checked);

        // A null or empty result hides the viewer and shows an info alert instead of rendering an
        // empty report.
        if (ReportEmployeesScheduleYearList == null || ReportEmployeesScheduleYearList.Employees.Count == 0) {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        EmployeesYearSchedulesXtraReport report = new EmployeesYearSchedulesXtraReport(TimeTrackLogic.Logic);
        report.AddData(ReportEmployeesScheduleYearList, TimeTrackLogic.BrandConfig);

        ASPxWebDocumentViewer1.Visible = true;
        var reportSource = new CachedReportSourceWeb(report);
        ASPxWebDocumentViewer1.OpenReport(reportSource);
    }
    private void LoadDataComboBoxYear() {
        // Years are built from the fixed bounds 2010 and 2050, with the current year preselected
        // by value.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    #endregion
}
