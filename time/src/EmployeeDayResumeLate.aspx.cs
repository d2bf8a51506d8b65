/*
 * Builds a delay summary report for a date range and a set of employees, and shows it in a web
 * document viewer. Page_Load checks access and localizes the labels. On the first load it also
 * restores the saved date filters and applies role limits through InitData. The report button
 * checks the date order, then GenerateData runs ConsultData and keeps the delay tables in
 * resultResumeDelays and selectedEmployeesResumeDelays. GenerateReport reads those two tables to
 * build the report. A user limited to their own data is queried alone, with the selection tree
 * hidden.
 */
using System;
using track.application.Reporting;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;

/// <summary>
/// Basically the same as EmployeeDayResume but only delays 
/// </summary>
public partial class EmployeeDayResumeLate : BasePageExtended
{
    // => Page Header ->
    #region "Private vars"  
    #endregion
    #region "Initialize session"
    protected void Page_Load(object sender, EventArgs e)
    {
        // When ValidateUserAccess returns false, the rest of Page_Load is skipped for this
        // request.
        if (!this.ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsLateResume))
        { return; }          
        //Load different language
        loadLanguageResources();
        // Labels are set on every request, but the dates and role limits only on the first full
        // load, so a postback does not reset the date editors.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ReportSummaryDelay", "");
            // GenerateData stores each run's range in these EmployeeDetails values, so the page
            // reopens with the last range used.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }
    #endregion

    #region "Initialize components"
    /// <summary>
    /// LoadLanguageResources 
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Reports, track.resources.Resources.Localization.Resx.ReportSummaryDelay);
        // The breadcrumb, the active menu key and the header share the delay-summary resource.
        SetActiveMenuItems("ParentReports", "ReportSummaryDelay");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ReportSummaryDelay;
        ASPxLabel1.Text = track.resources.Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxCheckBoxShowJustification.Text = track.resources.Resources.Localization.Resx.JustifyAbsences;
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.SeeReport;
    }

    /// <summary>
    /// InitData
    /// </summary>
    private void InitData()
    {
        /* si solo puede ver sus danos entonces no mostramos la tabla de seleccion */
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // For a role limited to its own data, the tree, its dropdown and its label are hidden,
            // and GenerateData queries only the user's own id. No tables are prepared here, unlike
            // the faults page.
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }
    }

    /// <summary>
    /// GenerateData
    /// </summary>
    private void GenerateData()
    {
        try
        {
            // The range is saved before the query, so it is kept even when the query fails.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            System.Collections.ArrayList arrayEmployees = new System.Collections.ArrayList();
            // An own-data user is always queried alone; the ids reach ConsultData as strings in an
            // ArrayList.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                arrayEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                System.Collections.Generic.List<System.Guid> listEmployees = SelectionTree.GetSelectedEmployees();
                // With no employee selected the stored delay table is cleared and the method
                // returns before the query, so GenerateReport shows no earlier report.
                if (listEmployees.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    resultResumeDelays = null;
                    return;
                }
                foreach (System.Guid ob in listEmployees)
                {
                    // Each selected Guid is passed in its default hyphenated string form.
                    arrayEmployees.Add(ob.ToString());
                }
            }
           
            // ConsultData is given eleven tables by ref; only the delay result and the delay
            // employee table are kept afterwards.
            System.Data.DataTable resultDayResume = new System.Data.DataTable();
            System.Data.DataTable selectedEmployeesDayResume = new System.Data.DataTable();
            System.Data.DataTable resultDayResumeDetails = new System.Data.DataTable();
            System.Data.DataTable selectedEmployeesDayResumeDetails = new System.Data.DataTable();
            System.Data.DataTable resultExtraHours = new System.Data.DataTable();
            System.Data.DataTable selectedEmployeesExtraHours = new System.Data.DataTable();
            System.Data.DataTable resultDelays = new System.Data.DataTable();
            System.Data.DataTable selectedEmployeesDelays = new System.Data.DataTable();
            System.Data.DataTable resultFaults = new System.Data.DataTable();
            System.Data.DataTable selectedEmployeesFaults = new System.Data.DataTable();
            System.Data.DataTable additionalInfo = new System.Data.DataTable();

            // Only the absence-colour parameter and the justification and movements-detail
            // checkboxes vary. All ten trailing flags are false, including the one the faults page
            // takes from its include-late checkbox.
            track.application.Reporting.logicReportGeneral.ConsultData(
                TimeTrackLogic.Logic,
                arrayEmployees,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                ASPxCheckBoxShowJustification.Checked,
                false,
                false,
                false,
                ASPxCheckBoxShowMovementsDetailsInObservations.Checked,
                ref resultDayResume,
                ref resultDayResumeDetails,
                ref resultExtraHours,
                ref resultDelays,
                ref resultFaults,
                ref selectedEmployeesDayResume,
                ref selectedEmployeesDayResumeDetails,
                ref selectedEmployeesExtraHours,
                ref selectedEmployeesDelays,
                ref selectedEmployeesFaults,
                ref additionalInfo,
                false,
                false,
                false,
                false,
                false,
                false,
                false,
                false,
                false,
                false);

            // Both tables are stored together, so GenerateReport pairs the employee list with rows
            // from the same query.
            resultResumeDelays = resultDelays;
            selectedEmployeesResumeDelays = selectedEmployeesDelays;

            // The demo notice is shown in addition to the report.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception Ex)
        {
            // Errors are logged and shown; the stored tables are cleared so no earlier report
            // data is used.
            track.infrastructure.logging.AppLog.Log.Error("", Ex);
            resultResumeDelays = null;
            selectedEmployeesResumeDelays = null;
            // The exception's own message is shown here, where the faults page shows a generic
            // text.
            ShowAlertBox(Ex.Message, "Error");
        }
    }

    /// <summary>
    /// GenerateReport
    /// </summary>
    private void GenerateReport()
    {   
        // Null (after an empty selection or a failure) and zero rows are handled alike. The viewer
        // is hidden and a no-data notice follows any alert GenerateData raised.
        if (resultResumeDelays == null || resultResumeDelays.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // A new report is built on every click from the stored tables, the chosen dates, the title
        // and the brand config. It is then opened in the viewer through a CachedReportSourceWeb.
        EmplDayResumeMovsXtraReport rep = new EmplDayResumeMovsXtraReport(TimeTrackLogic.Logic);
        rep.addData(selectedEmployeesResumeDelays, resultResumeDelays, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resx.ReportSummaryDelay,TimeTrackLogic.BrandConfig,false);
        ASPxWebDocumentViewer1.Visible = true;
        DevExpress.XtraReports.Web.CachedReportSourceWeb cacheReport = new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);
        ASPxWebDocumentViewer1.OpenReport(cacheReport);
    }
    #endregion

    #region "Events"

    #region "Btn Events"
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal dates pass; only a start later than the end is rejected, before anything is
        // queried or saved.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // GenerateReport always runs after GenerateData and relies on the null delay table to stop
        // after an early return or a failure.
        GenerateData();
        GenerateReport();
    }
    #endregion

    #endregion
}
