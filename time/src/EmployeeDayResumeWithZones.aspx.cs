/*
 * Shows a daily summary of employee clockings split by zone in a DevExpress web document viewer.
 * On the first GET, Page_Load fills the date editors from the filters kept on EmployeeDetails, and
 * InitData hides the employee tree for users limited to their own data. After the date check, the
 * report button calls GenerateData, which saves the range back to EmployeeDetails, builds the id
 * list from the role or the tree, and calls ConsultData with zone transfers on. Its daily table
 * goes into result and its employee table into selectedEmployees, and GenerateReport passes both
 * to the report class. GenerateReport runs after GenerateData whenever the date check passes, so a
 * null or empty result from any earlier step ends in the no-data message.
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

public partial class EmployeeDayResumeWithZones : BasePageExtended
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

    protected void Page_Load(object sender, EventArgs e)
    {
        // Access is checked before anything else, so a rejected user gets no labels, no audit
        // entry and no filter defaults.
        if (!this.ValidateUserAccess())
        {
            return;
        }

        // This runs on every request, postbacks included, so the breadcrumb, menu and labels are
        // set again each time.
        this.loadLanguageResources();

        // Defaults and the audit entry are set only on the first GET. On postbacks and callbacks
        // the date editors keep the user's own values.
        if (!this.IsCallback && !this.IsPostBack)
        {
            // The audit key and the menu item differ from the movements page, but the data flow is
            // the same.
            this.AddViewPageAudit("DailySummaryWithZones");
            // The shared filters on EmployeeDetails carry the range over from other report pages,
            // so a range chosen there shows up here too.
            this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            this.InitData();
        }
    }

    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resx.Reports, Resx.DailySummaryWithZones);
        this.SetActiveMenuItems("ParentReports", "DailySummaryWithZones");
        this.PageHeaderLabel.Text = Resx.DailySummaryWithZones;
        this.ASPxLabel1.Text = Resx.Employees + ":";
        this.ASPxLabel3.Text = Resx.StartDate + ":";
        this.ASPxLabel2.Text = Resx.EndDate + ":";
        this.ASPxButtonReport.Text = Resx.SeeReport;
    }

    /// <summary>
    /// Columns added without a type default to string; the number, weekCalc and hour columns are
    /// typed to match what the report reads.
    /// </summary>
    private void InitData()
    {
        // Users limited to their own data get no employee tree or label, and GenerateData then
        // sends only their own id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }

        // These empty tables only set the starting layout. A successful GenerateData replaces both
        // with what ConsultData returns.
        result = new DataTable();
        result.Columns.Add("idEmployee", System.Type.GetType("System.String"));
        result.Columns.Add("number", System.Type.GetType("System.Int32"));
        result.Columns.Add("name");
        result.Columns.Add("depName");
        result.Columns.Add("date");
        result.Columns.Add("weekDayName");
        result.Columns.Add("weekCalc", System.Type.GetType("System.Int32"));
        result.Columns.Add("movEntry1");
        result.Columns.Add("movExit1");
        result.Columns.Add("movEntry2");
        result.Columns.Add("movExit2");
        result.Columns.Add("movEntry3");
        result.Columns.Add("movExit3");
        result.Columns.Add("movEntry4");
        result.Columns.Add("movExit4");
        result.Columns.Add("movEntry5");
        result.Columns.Add("movExit5");
        result.Columns.Add("expectedHours");
        result.Columns.Add("efectiveHours");
        result.Columns.Add("extraHours");
        result.Columns.Add("late");
        result.Columns.Add("extraInfo");
        result.Columns.Add("absenceInfo");
        result.Columns.Add("hasErrors");
        result.Columns.Add("HoursExpectedWork", System.Type.GetType("System.Single"));
        result.Columns.Add("HoursEfectiveWork", System.Type.GetType("System.Single"));
        result.Columns.Add("HoursLateTime", System.Type.GetType("System.Single"));
        result.Columns.Add("HoursExtra", System.Type.GetType("System.Single"));

        // Here "number" is a string, while result stores it as an Int32.
        this.selectedEmployees = new DataTable();
        this.selectedEmployees.Columns.Add("idEmployee", System.Type.GetType("System.String"));
        this.selectedEmployees.Columns.Add("number", System.Type.GetType("System.String"));
        this.selectedEmployees.Columns.Add("name");
        this.selectedEmployees.Columns.Add("depName");
    }

    private void GenerateData()
    {
        try
        {
            // The range is saved before the employee check and before the query, so it is kept
            // even when nothing is selected or the query throws.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;
            //obter selecção da aplicação do utilizador
            ArrayList lstIdEmployees = new ArrayList();
            // The default branch covers false, so any user not limited to their own data must
            // select from the tree.
            switch (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                case true:
                    // Exactly one id is sent, the logged-in employee's own, whatever the tree
                    // holds.
                    lstIdEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                    break;

                default:
                    var selection = this.SelectionTree.GetSelectedEmployees();
                    // With nothing selected, result is cleared and the method returns early. The
                    // click handler still calls GenerateReport, so the user also sees the no-data
                    // message, and any earlier report is hidden.
                    if (selection.Count == 0)
                    {
                        this.ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                        result = null;
                        return;
                    }
                    else
                    {
                        selection.ForEach(x => lstIdEmployees.Add(x.ToString()));
                    }
                    break;
            }

            // Each out table starts empty, but only dailyResume and selectedEmployees are read
            // afterwards.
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

            // This call differs from the movements page only by showZoneTransfers: true, which
            // gives the daily rows per zone. The other named options keep their default values.
            logicReportGeneral.ConsultData(TimeTrackLogic.Logic,
                lstIdEmployees, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor, false, false, false, false, false,
                out dailyResume, out hourMeters, out depCosts, out occurrencesRule, out costsExtraWeek, out selectedEmployees, out timeTable,
                out digitalTimeTable, out clockingsTable, out abonosRule, showZoneTransfers: true);

            // The result replaces the table built in InitData, so its schema comes from
            // ConsultData, not from InitData.
            result = dailyResume;
            this.selectedEmployees = selectedEmployees;

            // The demo notice is shown in addition to the report, not instead of it.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                this.ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
            }
        }
        catch (Exception exception)
        {
            // The exception is logged, but the user sees only the generic message. Setting result
            // to null makes GenerateReport hide the viewer and add the no-data message.
            AppLog.Log.Error("", exception);
            result = null;
            this.ShowAlertBox(Resx.AnErrorOccurred, "Error", "");
        }
    }

    private void GenerateReport()
    {
        // Null or empty data hides the viewer and shows an info message instead of rendering an
        // empty report.
        if (result == null || result.Rows.Count == 0)
        {
            this.ASPxWebDocumentViewer1.Visible = false;
            this.ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // The report title here is DailySummaryWithZones, so the title matches the page header and
        // breadcrumb.
        EmplDayResumeMovsWithZonesXtraReport report = new EmplDayResumeMovsWithZonesXtraReport(TimeTrackLogic.Logic);
        report.addData(selectedEmployees, result, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, Resx.DailySummaryWithZones, TimeTrackLogic.BrandConfig);

        this.ASPxWebDocumentViewer1.Visible = true;
        // The report is wrapped in a cached source, so the viewer's later page and export requests
        // use this instance and do not query the database again.
        CachedReportSourceWeb rptSource = new CachedReportSourceWeb(report);
        this.ASPxWebDocumentViewer1.OpenReport(rptSource);
    }

    #region Events

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // A start date later than the end date stops everything and leaves the saved filters
        // unchanged. Equal dates, a one-day range, are allowed.
        if (this.ASPxDateEdit1.Date > this.ASPxDateEdit2.Date)
        {
            this.ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        //obter dados a partir da base de dados
        this.GenerateData();

        // gerar relatório
        this.GenerateReport();
    }

    #endregion Events
}
