/*
 * Builds a weekly schedule report for the employees picked in the selection tree and one week
 * chosen through year, month and week combo boxes. On the first request InitData fills the year
 * and month combos and then the week list. BindLookUpEditWeek stores that list in a property kept
 * through the base page's session helpers, so later postbacks can turn the chosen week id back
 * into its dates, and the month and year change handlers rebuild it. The button handler loads the
 * work summary for that week through ReportsManager, keeps it in the other stored property, and
 * opens one of two report layouts depending on a parameter.
 */
using Resources = track.resources.Resources;
namespace time.track_portal
{
    using global::track.application;
    using global::track.application.Dtos.Aggregates;
    using global::track.application.Dtos.Helpers;
    using global::track.application.Interfaces;
    using global::track.application.Logic;
    using global::track.application.ReportViewModel;
    using global::track.domain;
    using global::track.domain.Entities;
    using global::track.domain.Helpers;
    using global::track.infrastructure.logging;
    using global::track.infrastructure.reporting.XtraReports;
    using global::track.resources.Resources.Localization;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Web.UI;
    using DevExpress.Web;
    using DevExpress.XtraReports.Web;
    using System.Web.Services;
    using DataLayer;

    public partial class ReportEmployeesWeekSchedules : BasePageExtended
    {

        #region Propriedades

        /// <summary>
        /// Last work summary loaded by the button handler; every read and write goes through
        /// GetSessionValue and SetSessionValue under this key.
        /// </summary>
        public WorkResumeByWeekViewModel ReportEmployeesWeekSchedulesList 
        { 
             get { return GetSessionValue<WorkResumeByWeekViewModel>("ReportEmployeesWeekSchedulesList"); }
             set { SetSessionValue("ReportEmployeesWeekSchedulesList", value); }
        }


        /// <summary>
        /// Week list last bound to the week combo; the button handler searches it by id to get the
        /// start and end dates, so it is rebuilt whenever the year or month changes.
        /// </summary>
        public List<WeekDto> ReportEmployeesWeekSchedulesWeekList { 
             get { return GetSessionValue<List<WeekDto>>("ReportEmployeesWeekSchedulesWeekList"); }
             set { SetSessionValue("ReportEmployeesWeekSchedulesWeekList", value); }
        }

        #endregion

        #region Load Events

        private void Page_Load(object sender, EventArgs e)
        {

            // Validation of Functionality Permissions
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsWeekScale))
            {
                return;
            }

            // Labels, audit and combo setup run only on the first request.
            if (!IsCallback && !IsPostBack)
            {
                loadLanguageResources();

                AddViewPageAudit("WeekReport", "");

                InitData();
            }

        }

        private void loadLanguageResources()
        {

            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.WeekReport);
            SetActiveMenuItems("ParentReports", "WeekReport");

            PageHeaderLabel.Text = Resources.Localization.Resx.WeekReport;
            ASPxLabelMonth.Text = Resources.Localization.Resx.Month + ":";
            ASPxLabelDepartment.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabelYear.Text = Resources.Localization.Resx.Year + ":";
            ASPxLabelWeek.Text = Resources.Localization.Resx.Week + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;

        }

        #endregion

        #region Methods

        private void InitData()
        {

            // The tree and its label are hidden for users limited to their own data.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabelDepartment.Visible = false;
            }

            // Order matters: the week list reads the selected year and month, so both combos are
            // filled and preset first.
            LoadDataComboBoxYear();
            LoadComboMonth();
            BindLookUpEditWeek();

        }

        #endregion

        #region Button Events

        protected void ButtonGerar_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty employee selection stops the handler with a warning before any week
                // lookup.
                List<EmployeeReportDto> selectedNodes = SelectionTree.GetSelectedNodesReportByRole();

                if (selectedNodes.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                    return;
                }

                // First throws when no week matches the combo value, so the null check below is
                // never reached; the exception ends in the catch.
                WeekDto selectedWeek = ReportEmployeesWeekSchedulesWeekList.First(x => x.Id == ASPxComboBoxWeek.Value.GetInt());

                if(selectedWeek == null)
                {
                    ShowAlertBox(Resources.Localization.Resx.PleaseSelectADate, "Warning", "");
                    return;
                }

                // The query range is the stored week's own start and end dates, used as they are.
                DateTime startDate = selectedWeek.StartDate;
                DateTime endDate = selectedWeek.EndDate;

                // The result is written to the stored property first and then read back for the
                // null and empty check below.
                ReportEmployeesWeekSchedulesList = ReportsManager.WorkResume.GetWorkResumeWeekReport(selectedNodes, startDate, endDate);

                if (ReportEmployeesWeekSchedulesList == null || ReportEmployeesWeekSchedulesList.WorkResumeByWeekData.Count == 0)
                {
                    ASPxWebDocumentViewer1.Visible = false;
                    ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
                    return;
                }

                int month = ASPxComboBoxMonth.SelectedItem.Value.GetInt();
                // The year from the year combo is passed to the report, with the week combo's text
                // as the period label.
                int year = ASPxComboBoxYear.SelectedItem.Value.GetInt();

                // One parameter picks the layout with the employee's department or the one without
                // it; both get the same data and open the same way.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
                {

                    EmployeesWeekSchedulesWithDepartmentXtraReport xtraReport = new EmployeesWeekSchedulesWithDepartmentXtraReport(TimeTrackLogic.Logic);

                    xtraReport.AddData(ReportEmployeesWeekSchedulesList, ASPxComboBoxWeek.SelectedItem.Text, year, Resources.Localization.Resx.WeekReport, TimeTrackLogic.BrandConfig);

                    ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb cs = new CachedReportSourceWeb(xtraReport);
                    ASPxWebDocumentViewer1.OpenReport(cs);

                }
                else
                {

                    EmployeesWeekSchedulesXtraReport xtraReport = new EmployeesWeekSchedulesXtraReport(TimeTrackLogic.Logic);
                    xtraReport.AddData(ReportEmployeesWeekSchedulesList, ASPxComboBoxWeek.SelectedItem.Text, year, Resources.Localization.Resx.WeekReport, TimeTrackLogic.BrandConfig);

                    ASPxWebDocumentViewer1.Visible = true;
                    CachedReportSourceWeb cs = new CachedReportSourceWeb(xtraReport);
                    ASPxWebDocumentViewer1.OpenReport(cs);

                }

            }
            catch (Exception ex)
            {
                // Any failure, including no matching week or a null stored week list (for which
                // First throws ArgumentNullException), is logged, the viewer is hidden and an
                // error alert is shown.
                AppLog.Log.Error("", ex);
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurred, "Error", "");
            }

        }

        #endregion

        #region Combo Filters

        /// <summary>
        /// Binds the months from MonthDto.GetData and preselects the current month; the early
        /// return depends on the months parameter list, while the bound data comes from
        /// MonthDto.GetData.
        /// </summary>
        private void LoadComboMonth()
        {
            if (TimeTrackLogic.Logic.Parameters.Months.Count == 0)
                return;

            ASPxComboBoxMonth.DataSource = MonthDto.GetData();
            ASPxComboBoxMonth.DataBind();

            ASPxComboBoxMonth.Value = DateTime.Now.Month;
        }

        /// <summary>
        /// Recomputes the weeks for the selected year and month, keeps them in the stored property
        /// for the button handler, and selects the first week, so a change of month or year resets
        /// the week choice.
        /// </summary>
        private void BindLookUpEditWeek()
        {
            ReportEmployeesWeekSchedulesWeekList = WeekDto.GetData(ASPxComboBoxYear.SelectedItem.Value.GetInt(), ASPxComboBoxMonth.SelectedItem.Value.GetInt());
            ASPxComboBoxWeek.DataSource = ReportEmployeesWeekSchedulesWeekList;
            ASPxComboBoxWeek.DataBind();
            ASPxComboBoxWeek.SelectedIndex = 0;
        }

        private void LoadDataComboBoxYear()
        {
            // Years come from YearDto.GetData with the bounds 2010 and 2050, and the current year
            // is preselected.
            ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
            ASPxComboBoxYear.DataBind();

            ASPxComboBoxYear.Value = DateTime.Now.Year;

        }

        #endregion
        
        #region Combo events

        /// <summary>
        /// Month and year changes both rebuild the week list, so its ids match the stored list that
        /// the button handler searches.
        /// </summary>
        protected void ASPxComboBoxMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
           BindLookUpEditWeek();
        }

        protected void ASPxComboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
        {
           BindLookUpEditWeek();
        }

        #endregion
    }
}
