/*
 * Builds a yearly vacation report and shows it in the web document viewer. Page_Load checks access
 * and sets the localized texts on every request, and only on the first plain load fills the year
 * list and hides the employee tree for users limited to their own data. The report button fetches
 * vacation rows for the chosen employees and year, keeps them in session, and opens one of three
 * report layouts. Department grouping, when ticked, takes priority; otherwise a global parameter
 * decides whether a department column is shown. An empty result hides the viewer and shows an info
 * alert.
 */
using DevExpress.Data;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using time.track.framework;
using track.application.Dtos.Helpers;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using track.resources.Resources;
using Localization = track.resources.Resources.Localization;
using track.domain.Entities;

public partial class ReportVacacions : BasePageExtended
{

    /// <summary>
    /// Kept in session under "ReportVacacionsList", so it outlives postbacks; each report click
    /// overwrites it.
    /// </summary>
    public List<VacationReportViewModel> ReportVacacionsList { get { return GetSessionValue<List<VacationReportViewModel>>("ReportVacacionsList"); } set { SetSessionValue("ReportVacacionsList", value); } }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A failed access check stops the request before any text or data setup runs.
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsVacations)) return;

        // Runs on postbacks too, so labels and tooltips are set on every request, not only the
        // first.
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportVacation");

            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Localization.Resx.AbsencesVacations, Localization.Resx.ReportVacation);

        SetActiveMenuItems("ParentAbsencesVacations", "ReportVacation");

        PageHeaderLabel.Text = Localization.Resx.ReportVacation;
        ASPxLabel1.Text = Localization.Resx.Employees + ":";
        ASPxLabelYear.Text = Localization.Resx.Year + ":";
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.SeeReport;
        ASPxCheckBoxShowPeriodTotal.Text = Localization.Resx.PresentTotalPeriods;
        ASPxCheckBoxShowPeriodTotal.ToolTip = Localization.Resx.WithThisActiveOptionTheDaysArePresentedAsFollowsRatherThan;
        ASPxCheckBoxGroupConsecutivePeriods.Text = Localization.Resx.GroupConsecutivePeriods;
        ASPxCheckBoxGroupConsecutivePeriods.ToolTip = Localization.Resx.WithThisActiveOptionConsecutivePeriodsInWhichTheyHaveClearancesInTheMiddleAreGroupedInASinglePeriod;
    }

    private void InitData()
    {
        // Users whose role limits them to their own data get no tree; Button1_Click then takes
        // EmployeeDetails.EmployeeReportList instead of the tree selection.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Offers years 2010 through 2050 and preselects the current year.
        ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
        ASPxComboBoxYear.DataBind();
        ASPxComboBoxYear.Value = DateTime.Now.Year;
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The current year is passed to GetInt as the fallback value for the combo's value.
        var year = ((ASPxComboBoxYear.Value.GetInt(DateTime.Now.Year)));

        // The employee source follows the same role test as InitData, and the two checkboxes are
        // passed straight through as report options.
        ReportVacacionsList = ReportsManager.Absence.GetVacationReport(
            TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? EmployeeDetails.EmployeeReportList :
                  SelectionTree.GetSelectedNodesReport(), year, ASPxCheckBoxShowPeriodTotal.Checked,
            ASPxCheckBoxGroupConsecutivePeriods.Checked);

        // Null and empty are treated the same; hiding the viewer keeps an earlier report from
        // staying on screen.
        if (ReportVacacionsList == null || ReportVacacionsList.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;

            ShowAlertBox(Localization.Resx.ThereArentDataToGenerateTheReport, "Info");

            return;
        }

        // This checkbox is tested first, so it overrides ShowEmployeesDepartmentInAllReports.
        if (ASPxCheckBoxGroupByDepartment.Checked)
        {
            var report = new EmployeesVacacionsDepartmentXtraReport(TimeTrackLogic.Logic);

            report.AddData(ReportVacacionsList, year,
                TimeTrackLogic.Logic.EmployeeDetails.User.Username, Localization.Resx.Vacations,
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            // Every branch wraps its report in CachedReportSourceWeb before handing it to the
            // viewer.
            var source = new CachedReportSourceWeb(report);

            ASPxWebDocumentViewer1.OpenReport(source);
        }
        else
        {
            // Only consulted when department grouping is off.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowEmployeesDepartmentInAllReports)
            {
                var report = new EmployeesVacacionsWithDepartmentXtraReport(TimeTrackLogic.Logic);

        report.AddData(ReportVacacionsList, year,
                    TimeTrackLogic.Logic.EmployeeDetails.User.Username, Localization.Resx.Vacations,
                    TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                var source = new CachedReportSourceWeb(report);

                ASPxWebDocumentViewer1.OpenReport(source);
            }
            else
            {
                var report = new EmployeesVacacionsXtraReport(TimeTrackLogic.Logic);

                report.AddData(ReportVacacionsList, year,
                    TimeTrackLogic.Logic.EmployeeDetails.User.Username, Localization.Resx.Vacations,
                    TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                var source = new CachedReportSourceWeb(report);

                ASPxWebDocumentViewer1.OpenReport(source);
            }
        }
    }
}
