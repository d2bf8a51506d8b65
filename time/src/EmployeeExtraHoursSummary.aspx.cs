/*
 * Builds an extra-hours summary report for a date range and a set of employees, and shows it in a
 * web document viewer. Page_Load checks access and localizes the labels. On the first load it also
 * restores the saved date filters, applies role limits and starts with empty tables. The report
 * button checks the date order, then GenerateData runs ConsultData and keeps the extra-hours
 * tables in resultResumeExtraHours and selectedEmployeesResumeExtraHours for GenerateReport. The
 * generateDataFailed flag is set only when the query throws, and it lets the click handler skip
 * GenerateReport.
 */
using System;

/// <summary>
/// Basically the same as EmployeeDayResume but only extra hours and Overtime (no absences, no delays)
/// </summary>
public partial class EmployeeDayResumeExtraHours : BasePageExtended
{
    // => Page Header ->
    #region "Private vars"  
    private bool generateDataFailed;
    #endregion
    #region "Initialize session"
    /// <summary>
    /// Runs on every request, including the report button's postback. Only a first full load sets
    /// the dates, applies role limits and creates the tables.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // When ValidateUserAccess returns false, nothing else in Page_Load runs.
        if (!this.ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalReportsExtraHours))
        { return; }          
        //Load different language
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("SummaryExtraHoursEmployee", "");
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
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Reports, track.resources.Resources.Localization.Resx.SummaryExtraHoursEmployee);
        // The breadcrumb, the active menu key and the header share the extra-hours summary
        // resource.
        SetActiveMenuItems("ParentReports", "SummaryExtraHoursEmployee");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.SummaryExtraHoursEmployee;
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
            // and GenerateData uses only the user's own id.
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            this.ASPxLabel1.Visible = false;
        }

        // Both tables start empty and without columns; GenerateData replaces them with the tables
        // ConsultData fills.
        resultResumeExtraHours = new System.Data.DataTable();
        selectedEmployeesResumeExtraHours = new System.Data.DataTable();
    }

    /// <summary>
    /// GenerateData
    /// </summary>
    private void GenerateData()
    {
        try
        {
            // The range is saved before the query, so it is kept even when the query throws.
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
                // An empty selection clears the stored result and returns before ConsultData is
                // called, so GenerateReport shows no earlier report.
                if (listEmployees.Count == 0)
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    resultResumeExtraHours = null;
                    return;
                }
                foreach (System.Guid ob in listEmployees)
                {
                    // Each selected Guid is passed in its default hyphenated string form.
                    arrayEmployees.Add(ob.ToString());
                }
            }
           
            // ConsultData is given eleven tables by ref; only the extra-hours result and its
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
            // checkboxes vary; every trailing flag is false.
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
            resultResumeExtraHours = resultExtraHours;
            selectedEmployeesResumeExtraHours = selectedEmployeesExtraHours;

            // The demo notice is shown in addition to the report.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
            }
        }
        catch (Exception Ex)
        {
            // Any failure is logged and reported to the user; the stored tables are emptied and
            // the viewer hidden so no earlier report is shown.
            track.infrastructure.logging.AppLog.Log.Error("", Ex);
            // The flag makes ButtonGenerateReport_Click skip GenerateReport, so no no-data notice
            // follows this error.
            generateDataFailed = true;
            // Empty tables are used here instead of null; GenerateReport's check treats zero rows
            // the same as null.
            resultResumeExtraHours = new System.Data.DataTable();
            selectedEmployeesResumeExtraHours = new System.Data.DataTable();
            // The viewer is hidden here because GenerateReport, which otherwise hides it when
            // there is no data, is skipped after a failure.
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(track.resources.Resources.Localization.Resx.AnErrorOccurred, "Error");
        }
    }

    /// <summary>
    /// GenerateReport
    /// </summary>
    private void GenerateReport()
    {   
        // Null arrives after an empty selection and zero rows after a query that found nothing.
        // Both hide the viewer and raise the no-data notice.
        if (resultResumeExtraHours == null || resultResumeExtraHours.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        // A new report is built on every click from the stored tables, the chosen dates, the title
        // and the brand config. It is then opened through a CachedReportSourceWeb.
        track.infrastructure.reporting.XtraReports.EmplDayResumeMovsXtraReport rep = new track.infrastructure.reporting.XtraReports.EmplDayResumeMovsXtraReport(TimeTrackLogic.Logic);
        rep.addData(selectedEmployeesResumeExtraHours, resultResumeExtraHours, ASPxDateEdit1.Date, ASPxDateEdit2.Date, track.resources.Resources.Localization.Resx.SummaryExtraHoursEmployee,TimeTrackLogic.BrandConfig,false);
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
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // GenerateReport runs even when GenerateData stops early, so its empty check is the guard
        // for that case; it is skipped only when the data query fails.
        GenerateData();
        if (generateDataFailed)
        {
            return;
        }
        GenerateReport();
    }
    #endregion

    #endregion
}
