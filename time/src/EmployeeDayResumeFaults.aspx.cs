/*
 * Builds a faults-and-exceptions report for a date range and a set of employees, and shows it in a
 * web document viewer. Page_Load checks access and localizes the labels. On the first load it also
 * restores the saved date filters and prepares empty tables through InitData. A click on the
 * report button checks the date order. GenerateData then runs ConsultData and keeps the faults
 * tables in result and selectedEmployees, which GenerateReport reads to build and open the report.
 * A user whose role limits them to their own data is queried alone, and the selection tree is
 * hidden from them.
 */
using System;

/// <summary>
/// Basically the same as EmployeeDayResume but only errors 
/// </summary>
public partial class EmployeeDayResumeFaults : BasePageExtended
{
    // => Page Header ->
    #region "Private vars"  
    #endregion
    #region "Initialize session"
    protected void Page_Load(object sender, EventArgs e)
    {
        // When ValidateUserAccess returns false, the rest of Page_Load is skipped, so nothing is
        // localized or initialised for that request.
        if (!this.ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsAbsencesExceptions))
        { return; }          
        //Load different language
        loadLanguageResources();
        // Labels are set on every request, but the dates, audit entry and tables only on the first
        // full load, so a postback or callback does not overwrite the date editors with the saved
        // filters.
        if (!IsCallback && !IsPostBack)
        {
            // Records one view per first load, not one per postback or callback.
            AddViewPageAudit("ReportFaultsAndExceptions", "");
            // GenerateData writes the chosen range back into these EmployeeDetails values on each
            // run, so the page reopens with the last range used.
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
        // The breadcrumb, the active menu key and the header all use the same report-name
        // resource.
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Reports, track.resources.Resources.Localization.Resx.ReportFaultsAndExceptions);
        SetActiveMenuItems("ParentReports", "ReportFaultsAndExceptions");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.ReportFaultsAndExceptions;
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
            // For a role limited to its own data, the department tree, its node dropdown and the
            // employee label are hidden and the tree is disabled. GenerateData then ignores the
            // tree and uses the user's own id.
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }

        // result gets a fixed 28-column schema: employee fields, date fields, five
        // movEntry/movExit pairs, seven text columns, then four float hour columns. GenerateData
        // replaces this table with the one ConsultData fills, so this schema only describes result
        // until the first run.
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

        // selectedEmployees lists the employees for the report; here number is a string, while
        // result stores it as an int.
        selectedEmployees = new System.Data.DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    /// <summary>
    /// GenerateData
    /// </summary>
    private void GenerateData()
    {
        try
        {
            // The range is saved before the query, so Page_Load restores it on the next first load
            // even if the query then fails.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            System.Collections.ArrayList arrayEmployees = new System.Collections.ArrayList();
            // An own-data user is always queried alone, whatever the tree holds; ConsultData
            // receives the ids as strings in an ArrayList.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                arrayEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                System.Collections.Generic.List<System.Guid> listEmployees = SelectionTree.GetSelectedEmployees();
                // An empty selection clears result and returns before the query runs, so
                // GenerateReport shows no earlier report.
                if (listEmployees.Count == 0)
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    result = null;
                    return;
                }
                // Each selected Guid is added in its default string form, hyphenated hex groups
                // such as 8-4-4-4-12.
                foreach (System.Guid ob in listEmployees)
                {
                    arrayEmployees.Add(ob.ToString());
                }
            }
           
            // ConsultData is given eleven tables by ref; this page keeps only the faults result
            // and the faults employee table, and the others are dropped after the call.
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

            // The flags that vary come from the page: the absence-colour parameter, the
            // justification checkbox, the movements-detail checkbox and, among the ten trailing
            // flags, the include-late checkbox. Every other flag is false.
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
                ASPxCheckBoxincludeLateOnFault.Checked,
                false,
                false,
                false,
                false,
                false);

            // Both fields are replaced together, so GenerateReport pairs the employee list with
            // the rows from the same query.
            result = resultFaults;
            selectedEmployees = selectedEmployeesFaults;

            // The demo notice is shown in addition to the report, after the data is stored.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception Ex)
        {
            // A failure is logged and shown; result is cleared, so GenerateReport shows no
            // earlier report.
            track.infrastructure.logging.AppLog.Log.Error("", Ex);
            result = null;
            // Only a generic message reaches the user; the exception details go to the log.
            ShowAlertBox(track.resources.Resources.Localization.Resx.AnErrorOccurred, "Error");
        }
    }

    /// <summary>
    /// GenerateReport
    /// </summary>
    private void GenerateReport()
    {   
        // A null result (after an empty selection or a failure) and an empty one are handled
        // alike. The viewer is hidden and a no-data notice is raised, so those cases add this
        // notice after GenerateData's own alert.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // The report is rebuilt on each click from the stored tables, the chosen dates, the
        // localized title and the brand config. It is then wrapped in a CachedReportSourceWeb
        // before the viewer opens it.
        track.infrastructure.reporting.XtraReports.EmplDayResumeMovsXtraReport rep = new track.infrastructure.reporting.XtraReports.EmplDayResumeMovsXtraReport(TimeTrackLogic.Logic);
        rep.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, track.resources.Resources.Localization.Resx.ReportFaultsAndExceptions,TimeTrackLogic.BrandConfig,false);
        ASPxWebDocumentViewer1.Visible = true;
        DevExpress.XtraReports.Web.CachedReportSourceWeb cacheReport = new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);
        ASPxWebDocumentViewer1.OpenReport(cacheReport);
    }
    #endregion

    #region "Events"

    #region "Btn Events"
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal start and end dates pass; only a start later than the end stops here. For example,
        // a start one day after the end shows the error and queries nothing.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // GenerateReport runs after GenerateData whatever happened, relying on result being null
        // after an empty selection or a failure.
        GenerateData();
        GenerateReport();
    }
    #endregion

    #endregion
}
