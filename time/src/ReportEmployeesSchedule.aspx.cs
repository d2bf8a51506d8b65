/*
 * Builds a weekly schedule report for the employees picked in SelectionTree and shows it in the
 * document viewer. Page_Load checks access and sets localized labels on every request, but fills
 * the year, month and week combos only on the first load. Changing the year or month rebinds the
 * week list. That list is kept in ReportEmployeesScheduleWeekList so ButtonGerar_Click can map the
 * chosen week Id back to its start and end dates. The fetched schedule is then stored in
 * ReportEmployeesScheduleList and handed to one of two report classes.
 */
using DevExpress.XtraReports.Web;
using time.track.framework;
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.reporting.XtraReports;
using track.domain.Entities;
using Resources = track.resources.Resources;

public partial class ReportEmployeesSchedule : BasePageExtended {

    /// <summary>
    /// Getter and setter share one key string, and ButtonGerar_Click assigns this property and then
    /// reads it back, so the two keys must stay identical.
    /// </summary>
    public ScheduleByWeekViewModel ReportEmployeesScheduleList {
        get => GetSessionValue<ScheduleByWeekViewModel>("ReportEmployeesScheduleList");
        set => SetSessionValue("ReportEmployeesScheduleList", value);
    }
    /// <summary>
    /// Holds the weeks currently bound to ASPxComboBoxWeek; it is replaced on every rebind so the
    /// Id lookup in ButtonGerar_Click searches the same items the user sees.
    /// </summary>
    public List<WeekDto> ReportEmployeesScheduleWeekList {
        get => GetSessionValue<List<WeekDto>>("ReportEmployeesScheduleWeekList");
        set => SetSessionValue("ReportEmployeesScheduleWeekList", value);
    }

    #region Events

    protected void Page_Load(object sender, EventArgs e) {
        // If IsCloud() returns true, the licence argument is true. Otherwise it is the licence's
        // ModuleScales value, and a null TimeTrackLogic or licence yields false.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsWeekScale, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleScales ?? false) : true))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack) {
            AddViewPageAudit("ReportWeeklyScale");
            InitData();
        }
    }
    private void loadLanguageResources() {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.ReportWeeklyScale);
        SetActiveMenuItems("ParentSchedules", "ReportWeeklyScale");
        PageHeaderLabel.Text = Resources.Localization.Resx.ReportWeeklyScale;
        ASPxLabelMonth.Text = $"{Resources.Localization.Resx.Month}:";
        ASPxLabelDepartment.Text = $"{Resources.Localization.Resx.Employees}:";
        ASPxLabelYear.Text = $"{Resources.Localization.Resx.Year}:";
        ASPxLabelWeek.Text = $"{Resources.Localization.Resx.Week}:";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }
    private void InitData() {
        // When the role's OnlyIsDataBool flag is set, the employee tree, its node dropdown and the
        // employees label are disabled or hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool) {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabelDepartment.Visible = false;
        }
        // Order matters: BindLookUpEditWeek reads the selected items of the year and month combos,
        // so both must be bound and preselected first.
        LoadDataComboBoxYear();
        LoadComboMonth();
        BindLookUpEditWeek();
    }
    protected void ButtonGerar_Click(object sender, EventArgs e) {
        try {
            List<EmployeeReportDto> listResult = SelectionTree.GetSelectedNodesReportByRole();

            if (listResult.Count == 0) {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The week combo's value is an Id from ReportEmployeesScheduleWeekList, and the
            // matching entry supplies the date range for the report query.
            WeekDto week = ReportEmployeesScheduleWeekList.First(x => x.Id == ASPxComboBoxWeek.Value.GetInt());
            if (week == null) {
                ShowAlertBox(Resources.Localization.Resx.PleaseSelectADate, "Warning");
                return;
            }
            DateTime startDate = week.StartDate;
            DateTime endDate = week.EndDate;

            ReportEmployeesScheduleList = ReportsManager.Schedule.GetScheduleByWeekReport(listResult, startDate, endDate);

            if (ReportEmployeesScheduleList == null || ReportEmployeesScheduleList.ScheduleByWeekData.Count == 0) {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            } else {
                // The year passed to the report is parsed from the year combo's display text, not
                // from its Value.
                int year = Convert.ToInt32(ASPxComboBoxYear.Text);

                // This parameter picks the layout: the department variant when set, the plain one
                // otherwise. Both receive the same data, the selected week's caption, the year and
                // the brand configuration.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports) {
                    EmployeesSchedulesWithDepartmentXtraReport report = new EmployeesSchedulesWithDepartmentXtraReport(TimeTrackLogic.Logic);
                    report.AddData(ReportEmployeesScheduleList, ASPxComboBoxWeek.SelectedItem.Text, year, TimeTrackLogic.BrandConfig);

                    ASPxWebDocumentViewer1.Visible = true;
                    var reportSource = new CachedReportSourceWeb(report);
                    ASPxWebDocumentViewer1.OpenReport(reportSource);
                } else {
                    EmployeesSchedulesXtraReport report = new EmployeesSchedulesXtraReport(TimeTrackLogic.Logic);
                    report.AddData(ReportEmployeesScheduleList, ASPxComboBoxWeek.SelectedItem.Text, year, TimeTrackLogic.BrandConfig);

                    ASPxWebDocumentViewer1.Visible = true;
                    var reportSource = new CachedReportSourceWeb(report);
                    ASPxWebDocumentViewer1.OpenReport(reportSource);
                }
            }
        } catch {
        }
    }
    private void LoadComboMonth() {
        ASPxComboBoxMonth.DataSource = MonthDto.GetData();
        ASPxComboBoxMonth.DataBind();
        ASPxComboBoxMonth.Value = DateTime.Now.Month;
    }
    private void BindLookUpEditWeek() {
        ReportEmployeesScheduleWeekList = WeekDto.GetData(ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxComboBoxMonth.SelectedItem.Value.GetInt());
        ASPxComboBoxWeek.DataSource = ReportEmployeesScheduleWeekList;
        ASPxComboBoxWeek.DataBind();
        // Preselects the first week so a week is chosen even if the user never opens this combo.
        ASPxComboBoxWeek.SelectedIndex = 0;
    }
    private void LoadDataComboBoxYear() {
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }
    /// <summary>
    /// Year and month changes both rebuild the week list, keeping the combo and the stored list in
    /// step.
    /// </summary>
    protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e) {
        BindLookUpEditWeek();
    }
    protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e) {
        BindLookUpEditWeek();
    }

    #endregion
}
