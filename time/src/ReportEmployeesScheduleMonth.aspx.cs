/*
 * Builds a monthly schedule report for the employees picked in SelectionTree for a chosen year and
 * month. Page_Load checks access and sets localized labels on every request, but binds the year
 * and month combos only on the first load. ButtonGerar_Click queries the schedule and stores it in
 * ReportEmployeesScheduleMonthList. It then hands that data to one of two report classes, chosen
 * by ASPxCheckBoxCustom, and opens the report in the document viewer.
 */
using DevExpress.Web;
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

public partial class ReportEmployeesScheduleMonth : BasePageExtended {

    /// <summary>
    /// Getter and setter share one key string; ButtonGerar_Click assigns this property and then
    /// reads it back through the getter.
    /// </summary>
    public ScheduleByMonthReportViewModel ReportEmployeesScheduleMonthList {
        get => GetSessionValue<ScheduleByMonthReportViewModel>("ReportEmployeesScheduleMonthList");
        set => SetSessionValue("ReportEmployeesScheduleMonthList", value);
    }

    #region Events

    protected void Page_Load(object sender, EventArgs e) {
        // If IsCloud() returns true, the licence argument is true. Otherwise ModuleScales is used,
        // and it falls back to false when the licence or TimeTrackLogic is null.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMonthScale, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleScales ?? false) : true))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("ReportMonthlyScale");
            InitData();
        }
    }
    private void loadLanguageResources() {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.ReportMonthlyScale);
        SetActiveMenuItems("ParentSchedules", "ReportMonthlyScale");
        PageHeaderLabel.Text = Resources.Localization.Resx.ReportMonthlyScale;
        ASPxLabelMonth.Text = $"{Resources.Localization.Resx.Month}:";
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
        LoadComboMonth();
    }
    protected void ButtonGerar_Click(object sender, EventArgs e) {
        List<EmployeeReportDto> listResult = SelectionTree.GetSelectedNodesReportByRole();

        if (listResult.Count == 0) {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // Year and month come from the combos' selected values, and the ShowScheduleOnVacations
        // checkbox state is passed through. The last three arguments are fixed here.
        ReportEmployeesScheduleMonthList = ReportsManager.Schedule.GetScheduleByMonthReport(listResult, ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxComboBoxMonth.SelectedItem.Value.GetInt(), ASPxCheckBoxShowScheduleOnVacations.Checked, false, 1, false);

        // A null result and an empty Employees list are treated alike: the viewer is hidden and an
        // info alert is shown, so no earlier report stays on screen.
        if (ReportEmployeesScheduleMonthList == null || ReportEmployeesScheduleMonthList.Employees.Count == 0) {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // Checked selects the WithDayOffVacations report class; both classes take the same view
        // model and brand configuration and are opened the same way.
        if (ASPxCheckBoxCustom.Checked) {
            EmployeesMonthlySchedulesWithDayOffVacationsXtraReport report = new EmployeesMonthlySchedulesWithDayOffVacationsXtraReport(TimeTrackLogic.Logic);
            report.AddData(ReportEmployeesScheduleMonthList, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            var reportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSource);
        } else {
            EmployeesMonthlySchedulesXtraReport report = new EmployeesMonthlySchedulesXtraReport(TimeTrackLogic.Logic);
            report.AddData(ReportEmployeesScheduleMonthList, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            var reportSource = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSource);
        }
    }
    private void LoadComboMonth() {
        ASPxComboBoxMonth.DataSource = MonthDto.GetData();
        ASPxComboBoxMonth.DataBind();
        ASPxComboBoxMonth.Value = DateTime.Now.Month;
    }
    private void LoadDataComboBoxYear() {
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    #endregion
}
