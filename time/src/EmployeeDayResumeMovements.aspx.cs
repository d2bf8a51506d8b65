/*
 * Builds a daily summary report of each selected employee's entries, exits and hour totals over a
 * date range, and shows it in a document viewer. On the first request Page_Load checks access,
 * fills the date editors from the date filters stored on TimeTrackLogic.Logic.EmployeeDetails, and
 * InitData builds empty tables. On a click the handler checks the date order, then GenerateData
 * writes the dates back, collects the employee ids and calls ConsultData. If that call did not
 * throw, GenerateReport binds the returned tables to the report. The dataLoadFailed flag links the
 * two steps.
 */
using System;
using System.Collections;
using System.Data;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using track.application.Reporting;

public partial class EmployeeDayResumeMovements : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;
    /// <summary>
    /// Set only in GenerateData's catch block; the click handler checks it so that no report is
    /// rendered after a failed load.
    /// </summary>
    private bool dataLoadFailed;

    protected void Page_Load(object sender, EventArgs e)
    {
        // When access is refused the method returns before labels, audit or initial state are set.
        if (!this.ValidateUserAccess())
        {
            return;
        }

        this.loadLanguageResources();

        // Runs only on the first plain request, so postbacks keep the dates the user typed instead
        // of resetting them to the stored filters.
        if (!this.IsCallback && !this.IsPostBack)
        {
            this.AddViewPageAudit("ReportDailySummary");
            // These filter properties are also read and written by the other report pages, so the
            // last range used on any of them carries over to the next.
            this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            this.InitData();
        }
    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.Reports, Resx.ReportDailySummary);
        this.SetActiveMenuItems("ParentReports", "ReportDailySummaryMovements");
        this.PageHeaderLabel.Text = Resx.ReportDailySummary;
        this.ASPxLabel1.Text = Resx.Employees + ":";
        this.ASPxLabel3.Text = Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;
    }

    private void InitData()
    {
        // Data-only users can report only on themselves (GenerateData uses their own id), so the
        // department tree, its dropdown and the employees label are hidden.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }

        // Starting schema for the daily table: five entry/exit pairs as display strings, then the
        // hour totals both as text and as floats. A successful GenerateData replaces this table
        // and selectedEmployees with the tables ConsultData returns.
        this.dtEmployeeDayResumeMovements = new DataTable();
        this.dtEmployeeDayResumeMovements.Columns.Add("idEmployee", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("number", typeof(int));
        this.dtEmployeeDayResumeMovements.Columns.Add("name", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("depName", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("date", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("weekDayName", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("weekCalc", typeof(int));
        this.dtEmployeeDayResumeMovements.Columns.Add("movEntry1", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movExit1", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movEntry2", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movExit2", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movEntry3", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movExit3", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movEntry4", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movExit4", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movEntry5", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("movExit5", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("expectedHours", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("efectiveHours", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("extraHours", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("late", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("extraInfo", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("absenceInfo", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("hasErrors", typeof(string));
        this.dtEmployeeDayResumeMovements.Columns.Add("HoursExpectedWork", typeof(float));
        this.dtEmployeeDayResumeMovements.Columns.Add("HoursEfectiveWork", typeof(float));
        this.dtEmployeeDayResumeMovements.Columns.Add("HoursLateTime", typeof(float));
        this.dtEmployeeDayResumeMovements.Columns.Add("HoursExtra", typeof(float));

        // Here "number" is a string column, while the daily table declares it as int.
        this.selectedEmployees = new DataTable();
        this.selectedEmployees.Columns.Add("idEmployee", typeof(string));
        this.selectedEmployees.Columns.Add("number", typeof(string));
        this.selectedEmployees.Columns.Add("name", typeof(string));
        this.selectedEmployees.Columns.Add("depName", typeof(string));
    }

    private void GenerateData()
    {
        try
        {
            // The dates are stored before the query runs, so they are kept even when the query
            // fails or no employee is selected.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;
            //obter selecção da aplicação do utilizador
            ArrayList lstIdEmployees = new ArrayList();
            // For true, only the logged-in employee's id is sent. For false, the tree selection is
            // used.
            switch (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                case true:
                    lstIdEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                    break;
                case false:

                var selection = this.SelectionTree.GetSelectedEmployees();
                // With nothing selected the stored table is cleared and the method returns early;
                // GenerateReport still runs afterwards and shows no earlier report.
                if (selection.Count == 0)
                {
                    this.ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                    this.dtEmployeeDayResumeMovements = null;
                    return;
                }
                else
                {
                    // Ids are added as strings, matching the string id added in the data-only
                    // branch.
                    selection.ForEach(x => lstIdEmployees.Add(x.ToString()));
                }
                break;
            }

            // These instances are replaced by the out parameters of ConsultData; only dailyResume
            // and selectedEmployees are kept afterwards.
            DataTable dailyResume = new DataTable();
            DataTable selectedEmployees = new DataTable();
            DataTable hourMeters = new DataTable();
            DataTable depCosts = new DataTable();
            DataTable costsExtraWeek = new DataTable();
            DataTable occurrencesRule = new DataTable();
            DataTable abonosRule = new DataTable();
            DataTable clockingsTable = new DataTable();
            DataTable timeTable = new DataTable();
            DataTable digitalTimeTable = new DataTable();

            // ShowAbsencesColor is taken from the parameters and passed on. Every other positional
            // and named option is false.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic,
                lstIdEmployees, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor, false, false, false, false, false,
                out dailyResume, out hourMeters, out depCosts, out occurrencesRule, out costsExtraWeek, out selectedEmployees, out timeTable,
                out digitalTimeTable, out clockingsTable, out abonosRule, checkExtensionDays:false, mergeMultipleZones:false, showRestInFeelTheWork: false,
                showZoneTransfers:false, showTruncatedPeriods:false, checkActingToExiting:false, timesByAccess:false, allowEmptyLocation:false,
                throwErrorOnCompanyDifference: false, considerMinimalPeriods: false);

            this.dtEmployeeDayResumeMovements = dailyResume;
            this.selectedEmployees = selectedEmployees;

            // The demo-mode notice is only informational; the report is still generated from the
            // returned data.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                this.ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
            }
        }
        catch (Exception exception)
        {
            // A failure is logged, the viewer is hidden and the exception message is shown. The
            // flag then stops the click handler from calling GenerateReport.
            AppLog.Log.Error("", exception);
            this.dataLoadFailed = true;
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(exception.Message, "Error", "");
        }
    }

    private void GenerateReport()
    {
        // A null table comes from the empty-selection path; zero rows means the query found
        // nothing in the range. Both cases hide the viewer and show an info alert instead of an
        // empty report.
        if (this.dtEmployeeDayResumeMovements == null || this.dtEmployeeDayResumeMovements.Rows.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        EmplDayResumeMovsES_XtraReport report = new EmplDayResumeMovsES_XtraReport(TimeTrackLogic.Logic);
        // The report receives the employee table and the daily table together with the range,
        // company name, title and brand configuration.
        report.addData(this.selectedEmployees, this.dtEmployeeDayResumeMovements, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, Resx.DailySummaryByEmployee, TimeTrackLogic.BrandConfig);

        this.ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a CachedReportSourceWeb before the viewer opens it.
        CachedReportSourceWeb rptSource = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(rptSource);
    }

    #region Events

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A start date after the end date is rejected before any filter is stored or any query
        // runs. Equal dates pass, giving a one-day range.
        if (this.ASPxDateEdit1.Date > this.ASPxDateEdit2.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        //obter dados a partir da base de dados
        this.GenerateData();

        // gerar relatório
        if (!this.dataLoadFailed)
        {
            // Runs only when GenerateData did not throw.
            this.GenerateReport();
        }
    }

    #endregion Events
}
