/*
 * Serves four daily-summary report variants from one page, chosen by the nightWork, weekreport and
 * extraHours query-string flags, which are read on every request. Each flag maps to its own access
 * function, header, menu item and report class, tested in the same order each time: night work,
 * then week, then extra hours, then the plain summary without extra hours. A button click runs
 * Consult, which checks access, dates and selection, then calls GenerateData and GenerateReport.
 * GenerateData can first recalculate the chosen employees and then loads the day rows through
 * logicReportGeneral.ConsultData into result; GenerateReport opens the matching report. The shared
 * date filters on the employee details prefill the range and are updated on each query.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web;
using track.infrastructure.reporting.XtraReports;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using track.domain;
using track.infrastructure.logging;
using track.application.Interfaces;
using track.application.Reporting;
using Resources = track.resources.Resources;

public class EmployeeDayResume : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButton1;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowMovementsDetailsInObservations;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowMovementsLocation;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxShowJustification;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only general page access is checked here; the flag-specific function is checked later by
        // HasReportAccess, once the flags have been read.
        if (!ValidateUserAccess()) return;

        #region EXTRAHOURS_PARAM
        // Parsed before the labels are set because loadLanguageResources and HasReportAccess
        // branch on these flags. With the fallbacks passed to GetBool, a URL without these keys
        // gives extra hours on and the other two off.
        showExtraHours = track.domain.Helpers.Conversions.GetBool(Request.QueryString["extraHours"], true);
        nightWork = track.domain.Helpers.Conversions.GetBool(Request.QueryString["nightWork"], false);
        weekreport = track.domain.Helpers.Conversions.GetBool(Request.QueryString["weekreport"], false);
        #endregion

        #region POST

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportDailySummary", "");            
            ASPxDateEdit1.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }

        // Checked on every request, after the first-load setup, so a URL naming a variant the user
        // may not run gets a warning with the employee's home URL passed along.
        if (!HasReportAccess())
        {
            ShowAlertBox(Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
            return;
        }

        #endregion
    }
    /// <summary>
    /// The first true flag decides, so a URL with both nightWork and weekreport true is checked as
    /// night work. With all three off, the plain summary needs no extra function and access is
    /// granted.
    /// </summary>
    private bool HasReportAccess()
    {
        if (nightWork)
            return Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalReportEmployeesNightWork);
        if (weekreport)
            return Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalReportsDayResumeWeek);
        if (showExtraHours)
            return Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalReportsDayResume);
        return true;
    }
    private void loadLanguageResources()
    {
        // Uses the same precedence as HasReportAccess and GenerateReport, so the header, menu item
        // and report match. The breadcrumb reuses the header text chosen here.
        if (nightWork)
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.DayResumeWithNightHours;
            SetActiveMenuItems("ParentReports", "DayResumeWithNightHours");
        }
        else if (weekreport)
        { 
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportDailySummary;
            SetActiveMenuItems("ParentReports", "ReportDayResumeWeek");
        }
            else if (showExtraHours)
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportDailySummary;
            SetActiveMenuItems("ParentReports", "ReportDailySummary");
        }
        else
        {
            PageHeaderLabel.Text = Resources.Localization.Resx.ReportSimpleDayResume;
            SetActiveMenuItems("ParentReports", "ReportSimpleDayResume");
        }

        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, PageHeaderLabel.Text);

        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        ASPxCheckBoxShowMovementsLocation.Text = Resources.Localization.Resx.ShowOriginOfMovementsManualMAutomaticATerminalT;
        ASPxCheckBoxShowJustification.Text = Resources.Localization.Resx.JustifyAbsences;
    }
    /// <summary>
    /// The recalculate button follows the same path as the report button, except that GenerateData
    /// first recalculates the selected employees' data for the range.
    /// </summary>
    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
      this.Consult(true);
    }
    private void InitData()
    {
        
        // When this role flag is set the tree and its label are hidden, and GenerateData queries
        // only the signed-in employee.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Empty tables with the expected columns until the first query; GenerateData replaces both
        // with the output of ConsultData.
        result = new DataTable();
        result.Columns.Add("idEmployee", typeof(string));
        result.Columns.Add("number", typeof(int));
        result.Columns.Add("name", typeof(string));
        result.Columns.Add("depName", typeof(string));
        result.Columns.Add("date", typeof(string));
        result.Columns.Add("weekDayName", typeof(string));
        result.Columns.Add("weekCalc", typeof(int));
        result.Columns.Add("movEntry1", typeof(string));
        result.Columns.Add("movExit1", typeof(string));
        result.Columns.Add("movEntry2", typeof(string));
        result.Columns.Add("movExit2", typeof(string));
        result.Columns.Add("movEntry3", typeof(string));
        result.Columns.Add("movExit3", typeof(string));
        result.Columns.Add("movEntry4", typeof(string));
        result.Columns.Add("movExit4", typeof(string));
        result.Columns.Add("movEntry5", typeof(string));
        result.Columns.Add("movExit5", typeof(string));        
        result.Columns.Add("expectedHours", typeof(string));
        result.Columns.Add("efectiveHours", typeof(string));
        result.Columns.Add("extraHours", typeof(string));
        result.Columns.Add("late", typeof(string));
        result.Columns.Add("extraInfo", typeof(string));
        result.Columns.Add("absenceInfo", typeof(string));        

        result.Columns.Add("hasErrors", typeof(string));
        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));

        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }
    private void GenerateData(bool recalc)
    {
        try
        {
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // The list holds either the signed-in employee alone or each GUID chosen in the tree,
            // all as strings.
            ArrayList employeesSelected = new ArrayList();
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                employeesSelected.Add(Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            else
            {
                var selectedEmp = SelectionTree.GetSelectedEmployees();

                if (selectedEmp.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                    return;
                }

                foreach (System.Guid g in selectedEmp)
                {
                    employeesSelected.Add(g.ToString());
                }
            }

            // Recalculation runs before ConsultData, so the rows read next reflect the
            // recalculated data for the same employees and range.
            if (recalc)
            {
                Logic.Core.ReportRecalData(employeesSelected,
                        ASPxDateEdit1.Date, ASPxDateEdit2.Date);
            }

            DataTable movements_Pres_Abs = new DataTable();
            DataTable movements_Pres_Abs_Errors = new DataTable();
            DataTable movements_Errors = new DataTable();
            DataTable movements_Anticipated = new DataTable();
            DataTable implicitAbsences = new DataTable();
            DataTable resulttemp = new DataTable();
            DataTable selectedEmployeestemp = new DataTable();
            DataTable extraHours = new DataTable();
            DataTable extraHoursLate = new DataTable();
            DataTable unmarked = new DataTable();
            DataTable unmarkedLate = new DataTable();
            DataTable anticipatedLate = new DataTable();
            DataTable allHoursPackage = new DataTable();

            // The justification, movement-details and movement-location checkboxes are passed
            // through, and the remaining flags are fixed. Only resulttemp and
            // selectedEmployeestemp are read afterwards.
            logicReportGeneral.ConsultData(Logic, employeesSelected,
                    ASPxDateEdit1.Date, ASPxDateEdit2.Date, Logic.Parameters.ParametersDto.ShowAbsencesColor, ASPxCheckBoxShowJustification.Checked,
                    false, false, false, ASPxCheckBoxShowMovementsDetailsInObservations.Checked, ref movements_Pres_Abs, ref movements_Pres_Abs_Errors,
                    ref movements_Errors, ref implicitAbsences,
                    ref movements_Anticipated, ref resulttemp, ref selectedEmployeestemp,
                    ref extraHours, ref extraHoursLate, ref unmarked,
                    ref unmarkedLate, ref anticipatedLate, ref allHoursPackage, false,
                    false, ASPxCheckBoxShowMovementsLocation.Checked, false, false, false, false, false, false, false
                    );

            // The result is assigned only on success. On an exception it is cleared and the error
            // shown, so no earlier report data is used.
            result = resulttemp;
            selectedEmployees = selectedEmployeestemp;

            if (Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and shown as an error alert. It leaves result null, which
            // GenerateReport turns into the no-data message.
            AppLog.Log.Error("", ex);
            result = null;
            ShowAlertBox(ex.Message, "Error", "");
        }

    }
    private void GenerateReport()
    {
        // A null or empty result hides the viewer so an older report is not left visible.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // Each branch builds its report and assigns source, and the viewer is opened once after
        // the chain. The night-work and plain layouts also receive the company name.
        DevExpress.XtraReports.Web.CachedReportSourceWeb source;
        if (nightWork)
        {
            var reportEDD = new track.infrastructure.reporting.XtraReports.XtraReportEmployeesNightWork(Logic);
            reportEDD.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);
            source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(reportEDD);
        }
        else if (weekreport)
        {
            // The week layout takes its title through the constructor, while its addData gets an
            // empty title string.
            var reportEDD = new track.infrastructure.reporting.XtraReports.EmplDayResumeMovs_WeekXtraReport(Logic, Resources.Localization.Resx.DaillySummary);
            reportEDD.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "", TimeTrackLogic.BrandConfig, false);
            source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(reportEDD);
        }
        else if (showExtraHours)
        {
            var reportE = new track.infrastructure.reporting.XtraReports.EmplDayResumeMovsXtraReport(Logic);
            reportE.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "", TimeTrackLogic.BrandConfig, false);
            source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(reportE);
        }
        else
        {
            // This is the plain summary without extra hours, reached when extraHours is false and
            // the other two flags are off.
            var reportED = new track.infrastructure.reporting.XtraReports.EmplDayResumeMovsWithoutExtraHoursXtraReport(Logic);
            reportED.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date,
                Logic.Parameters.ParametersDto.CompanyName, Resources.Localization.Resx.DailySummaryByEmployee, TimeTrackLogic.BrandConfig);
            source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(reportED);
        }
        ASPxWebDocumentViewer1.Visible = true;
        ASPxWebDocumentViewer1.OpenReport(source);
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        Consult(false);
    }
    private void Consult(bool recalc)
    {
        // Checked again on each click because the flags come from the query string of that
        // request, not from the first load.
        if (!HasReportAccess()) return;

        // Equal dates pass, so a single day is a valid range; only a start later than the end is
        // rejected.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // With no employee selected, the user is warned once and no report is opened.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool != true && SelectionTree.GetSelectedEmployees().Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
            return;
        }

        // GenerateReport must follow GenerateData because it reads the result and
        // selectedEmployees that GenerateData sets.
        this.GenerateData(recalc);
        this.GenerateReport();
    }
}
