/*
 * Builds the actual-work report page. The user picks employees and a date range, and a button
 * postback checks the range, loads the day data for that selection through
 * logicReportGeneral.ConsultData, and opens one of four reports in the document viewer. Control
 * runs from ProcessReport to GenerateData to GenerateReport. GenerateReport reads what
 * GenerateData left in result, selectedEmployees and the session-held DtResume. Two checkboxes
 * choose between an extra-hours layout and a layout that adds the summary, and a second button
 * asks for the summary-only report. The chosen dates are written back to the employee's filter
 * properties, so they prefill the next first load.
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
using track.domain.Helpers;
using track.resources.Resources.Localization;
using track.domain;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.logging;
using track.application.Interfaces;
using track.application.Reporting;
using Resources = track.resources.Resources;

public class EfectiveWork : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonSeeResume;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxParamExtraHours;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxResume;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Kept in session state under "DtResume", so the hours-package table from the last query is
    /// still there on later requests; GenerateData sets it and the two summary layouts read it.
    /// </summary>
    public DataTable DtResume
    {
        get
        {
            return GetSessionValue<DataTable>("DtResume");
        }
        set { SetSessionValue("DtResume", value); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {                        
        
        // Stops before any setup when the user lacks this report's function, so the rest of the
        // load, labels included, does not run.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsDayResume)) return;                        

        #region POST

        // Runs on every request, postbacks and callbacks included, so the localized texts are
        // applied whatever the request type.
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ActualWork", "");

            // On first display the date editors start from the filter dates stored on the employee
            // details, which GenerateData updates on each query.
            ASPxDateEdit1.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }

        #endregion
    }   
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ActualWork);
        SetActiveMenuItems("ParentReports", "ActualWork");

        PageHeaderLabel.Text = Resources.Localization.Resx.ActualWork;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        ASPxCheckBoxParamExtraHours.Text = Resources.Localization.Resx.PresentExtraCaraterizedHours;
    }
    
    private void InitData()
    {

        // When this role flag is set the employee tree and its label are hidden, and GenerateData
        // queries only the signed-in employee.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Gives result and selectedEmployees an empty shape with the expected columns before any
        // query; GenerateData later replaces both tables with the ones ConsultData fills.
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
    /// <summary>
    /// The resume argument is true when the summary-only button was pressed; it is OR-ed with the
    /// summary checkbox, so the hours-package table is requested in either case.
    /// </summary>
    private void GenerateData(bool resume)
    {        
        try
        {
            // Saved before the query so the chosen range prefills the date editors on the next
            // first load of this page.
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            ArrayList employeesSelected = new ArrayList();
            // The list holds either the signed-in employee alone or each GUID chosen in the tree,
            // all as strings; an empty tree selection shows a warning and returns without
            // querying.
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

            // Fills the ref tables, and only resulttemp, selectedEmployeestemp and allHoursPackage
            // are read afterwards. The extra-hours checkbox and the summary flag are passed
            // straight through; the other flags are fixed for this page.
            logicReportGeneral.ConsultData(Logic, employeesSelected,
                    ASPxDateEdit1.Date, ASPxDateEdit2.Date, Logic.Parameters.ParametersDto.ShowAbsencesColor, false,
                    false, false, false, false, ref movements_Pres_Abs, ref movements_Pres_Abs_Errors,
                    ref movements_Errors, ref implicitAbsences,
                    ref movements_Anticipated, ref resulttemp, ref selectedEmployeestemp,
                    ref extraHours, ref extraHoursLate, ref unmarked,
                    ref unmarkedLate, ref anticipatedLate, ref allHoursPackage, false,
                    (ASPxCheckBoxParamExtraHours.Checked), false, false, false ,false, false, (ASPxCheckBoxResume.Checked || resume), false, false
                    );

            // The result is assigned only after ConsultData returns. If it throws, the catch below
            // logs and shows the error and clears the result, so no earlier report data is used.
            DtResume = allHoursPackage;
            result = resulttemp;
            selectedEmployees = selectedEmployeestemp;

            if (Logic.Parameters.ParametersDto.PortalUseDemo)
            {
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
            }
        }
        catch (Exception ex)
        {
            // Any failure in the selection or the query is logged and shown as an error alert. It
            // leaves result null, which GenerateReport turns into the no-data message.
            AppLog.Log.Error("", ex);
            result = null;
            ShowAlertBox(ex.Message, "Error", "");
        }
    }
    /// <summary>
    /// Refuses to render when result is null or empty, even for the summary-only layout that reads
    /// DtResume. It hides the viewer so an older report is not left on screen.
    /// </summary>
    private void GenerateReport(bool resume = false)
    {
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
            return;
        }

        // The summary-only button takes precedence over both checkboxes and feeds the report from
        // DtResume alone.
        if (resume)
        {
            XtraReportEfectiveWorkOnlyResume report = new XtraReportEfectiveWorkOnlyResume(Logic);
            report.addData(DtResume, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.ActualWork, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(source);
            return;
        }

        

        // A checked extra-hours box takes precedence over the summary box. For example, the report
        // button with both boxes unchecked gives EmplEfectiveWorkXtraReport, and with only the
        // summary box checked it gives the layout that also takes DtResume.
        if (ASPxCheckBoxParamExtraHours.Checked)
        {
            XtraReportEfectiveWorkWithParamExtraHours report = new XtraReportEfectiveWorkWithParamExtraHours(Logic);
            report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Logic.Parameters.ParametersDto.CompanyName, Resources.Localization.Resx.ActualWork, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(source);
        }
        else
        {
            if (ASPxCheckBoxResume.Checked)
            {
                XtraReportEfectiveWorkWithResume report = new XtraReportEfectiveWorkWithResume(Logic);
                report.addData(selectedEmployees, result, DtResume, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.ActualWork, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                DevExpress.XtraReports.Web.CachedReportSourceWeb source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(source);
            }
            else
            {
                EmplEfectiveWorkXtraReport report = new EmplEfectiveWorkXtraReport(Logic);
                report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.ActualWork, TimeTrackLogic.BrandConfig);
                ASPxWebDocumentViewer1.Visible = true;
                DevExpress.XtraReports.Web.CachedReportSourceWeb source = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(source);
            }
        }
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        this.ProcessReport(false);
    }

    /// <summary>
    /// The two checkbox handlers keep the options exclusive: checking one clears the other, and
    /// unchecking one leaves the other as it is.
    /// </summary>
    protected void ASPxCheckBoxParamExtraHours_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxParamExtraHours.Checked)
        {
            ASPxCheckBoxResume.Checked = false;
        }
    }

    protected void ASPxCheckBoxResume_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxResume.Checked)
        {
            ASPxCheckBoxParamExtraHours.Checked = false;
        }
    }

    protected void ASPxButtonSeeResume_Click(object sender, EventArgs e)
    {
        this.ProcessReport(true);
    }

    /// <summary>
    /// Checks before querying. A start later than the end shows an alert and stops, while equal
    /// dates pass, so a single day is a valid range.
    /// </summary>
    private void ProcessReport(bool resume)
    {
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
            return;
        }

        // GenerateData must run first because GenerateReport reads the tables it sets.
        this.GenerateData(resume);
        this.GenerateReport(resume);
    }
}
