/*
 * Builds a daily summary report with package hours for a date range and a set of employees, and
 * shows it in a web document viewer. The button handler checks the dates and calls GenerateData.
 * GenerateData gathers the employee ids, calls the general report logic and stores its day rows
 * and employee table in the result and selectedEmployees fields. GenerateReport then reads those
 * fields and opens one of two report classes, chosen by the movement-details checkbox. The chosen
 * dates are saved to the employee's filter settings, and the next first page load reads them back
 * into the date editors.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Web.UI;
using DevExpress.Web;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using DevExpress.XtraReports.Web;
using track.resources;
using track.infrastructure.logging;
using track.composition;
using track.application.Interfaces;
using track.application.Reporting;
using Resources = track.resources.Resources;

public class ReportEmployeesDayResumeWithPackageHours : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxCheckBox ASPxCheckBoxShowMovementsDetails;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    private void Page_Load(object sender, EventArgs e)
    {
        // The module condition is always true on cloud. Elsewhere it needs ModulePackageHours in
        // the licence, and it is false when TimeTrackLogic is null.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalPackageHoursReport, !(TimeTrackLogic?.IsCloud() ?? false) ? TimeTrackLogic?.fLicence?.ModulePackageHours == true : true)) return;

        loadLanguageResources();

        // Setup runs only on the first request, so postbacks leave the date editors and tables
        // untouched here.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportPackageHour", "");
            // These are the filter dates saved by the last GenerateData, so a new visit starts
            // from the previously reported range.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    /// <summary>
    /// Loads language resources for the page.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Time, Resources.Localization.Resx.DailySummaryOfPackageHours);
        SetActiveMenuItems("ParentTime", "DailySummaryOfPackageHours");
        PageHeaderLabel.Text = Resources.Localization.Resx.DailySummaryOfPackageHours;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxCheckBoxShowMovementsDetails.Text = Resources.Localization.Resx.ShowMovementDetails;
        ASPxButtonReport.Text = Resources.Localization.Resx.GenerateReport;
    }

    private void InitData()
    {
        // Users limited to their own data get no employee tree or label. GenerateData then reports
        // only on their own employee.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }
        // Until a report is generated, result holds an empty table with the same columns
        // GenerateData builds.
        result = new System.Data.DataTable();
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
        // The hour figures appear twice: as text in expectedHours, efectiveHours, extraHours and
        // late, and as floats in these four columns.
        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));
        selectedEmployees = new System.Data.DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        // Here number is a string, while in result it is an int.
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    private void GenerateData()
    {
        try
        {
            // The dates are saved before anything else, so they persist even when a later step
            // returns early or throws.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // The tables are rebuilt so that an early return leaves result empty instead of
            // holding the previous run's rows.
            result = new System.Data.DataTable();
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
            selectedEmployees = new System.Data.DataTable();
            selectedEmployees.Columns.Add("idEmployee", typeof(string));
            selectedEmployees.Columns.Add("number", typeof(string));
            selectedEmployees.Columns.Add("name", typeof(string));
            selectedEmployees.Columns.Add("depName", typeof(string));


            var EmployeeSelected = new System.Collections.ArrayList();

            // Restricted users always get only their own employee id, whatever the tree holds.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                EmployeeSelected.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

            }
            else
            {
                var temList = SelectionTree.GetSelectedEmployees();
                // With nothing selected, the warning is shown and the method returns. Because
                // result was just emptied, GenerateReport then also shows its no-data alert.
                if (temList.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                foreach (Guid temId in temList)
                {
                    EmployeeSelected.Add(temId.ToString());
                }
            }

            // Each table is passed by ref for ConsultData to fill. Only dtResult and
            // dtselectedEmployees are kept afterwards; the others are dropped when the method
            // ends.
            System.Data.DataTable dtResult = new System.Data.DataTable();
            System.Data.DataTable dtselectedEmployees = new System.Data.DataTable();
            System.Data.DataTable dtAbsences = new System.Data.DataTable();
            System.Data.DataTable dtOthers = new System.Data.DataTable();
            System.Data.DataTable dtIrregularities = new System.Data.DataTable();
            System.Data.DataTable dtDebug = new System.Data.DataTable();
            System.Data.DataTable dtProgAbsences = new System.Data.DataTable();
            System.Data.DataTable dtconsultDataRest = new System.Data.DataTable();
            System.Data.DataTable dtconsultDataApprovedOT = new System.Data.DataTable();
            System.Data.DataTable dtconsultshiftAtraso = new System.Data.DataTable();
            System.Data.DataTable dtconsultLockedDays = new System.Data.DataTable();

            // The end moves to the last second of its day. Date.Date drops any time part,
            // AddDays(1) gives the next midnight, and AddSeconds(-1) gives 23:59:59 on the chosen
            // end day. The start is passed as entered. The only flag taken from the page is the
            // movement-details checkbox; all the others are fixed.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic, EmployeeSelected, ASPxDateEdit1.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1),
                TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                false, false, false, ASPxCheckBoxShowMovementsDetails.Checked, false,
                ref dtResult, ref dtOthers, ref dtAbsences, ref dtIrregularities, ref dtDebug, ref dtselectedEmployees, ref dtProgAbsences, ref dtconsultDataRest, ref dtconsultDataApprovedOT, ref dtconsultshiftAtraso, ref dtconsultLockedDays,
                false, false, false, false, false, false, false, false, false, false);
            // The tables returned by ConsultData replace the fields, so GenerateReport sees
            // exactly what this run produced.
            result = dtResult;
            selectedEmployees = dtselectedEmployees;
            // Demo mode only adds an info notice. The data is still kept and reported.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo && !TimeTrackLogic.App.DebugClosedSourceMode)
            {
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");

            }
        }
        catch (Exception ex)
        {
            // Errors are logged and shown; result is cleared, so the report step opens no report.
            AppLog.Log.Error("", ex);
            // Null, rather than an empty table, marks a failed run for GenerateReport's check.
            result = null;
            ShowAlertBox(ex.Message, "Error");
        }


    }

    /// <summary>
    /// Runs after GenerateData in the same request and depends on the result and selectedEmployees
    /// fields it set.
    /// </summary>
    private void GenerateReport()
    {
        // Null comes from a failed GenerateData. Zero rows come from no matches or from an early
        // return. In both cases the viewer is hidden, so no earlier report stays visible.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // The checkbox is read again in the same request as GenerateData, so the data query and
        // the report type use the same value.
        if (ASPxCheckBoxShowMovementsDetails.Checked)
        {
            EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport report = new EmplDayResumeMovsWithPackageHoursAndMovsDetailsXtraReport(TimeTrackLogic.Logic);
            // Both report classes get the same arguments: the employee table, the day rows, and
            // the range exactly as picked in the editors (without the end-of-day shift), plus the
            // company name and brand settings.
            report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            // The report is wrapped in a cached report source, which the viewer opens.
            CachedReportSourceWeb report_source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(report_source);
        }
        else
        {
            EmplDayResumeMovsWithPackageHoursXtraReport report = new EmplDayResumeMovsWithPackageHoursXtraReport(TimeTrackLogic.Logic);
            report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, "", TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb report_source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(report_source);
        }

    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates are allowed and give a one-day report. Only a start after the end is
        // refused, before any data is read or any filter date is saved.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // GenerateData must run first because GenerateReport only reads the fields it sets.
        GenerateData();
        GenerateReport();
    }
}
