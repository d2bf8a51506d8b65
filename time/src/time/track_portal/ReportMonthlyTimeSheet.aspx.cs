/*
 * Builds the monthly time sheet report for a date range and for the employees picked in the
 * selection tree or, for a user limited to own data, for that user. Page_Load checks the
 * permission and, on the first request, restores the stored date filters. The button handler
 * checks the dates, then calls GenerateData and GenerateReport in turn. GenerateData saves the
 * filters, queries logicReportGeneral.ConsultData and sets the result and selectedEmployees
 * fields, and GenerateReport reads those fields. GenerateData sets result to null on its failure
 * paths, which GenerateReport treats as no data.
 */
using Resources = track.resources.Resources;
namespace time.track_portal
{
    using global::track.infrastructure.reporting.XtraReports;
    using global::track.resources.Resources.Localization;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI;
    using DevExpress.Web;
    using DevExpress.XtraReports.Web;
    using global::track.application;
    using global::track.domain;
    using global::track.application.Logic;
    using global::track.application.Interfaces;
    using global::track.application.Reporting;
    using global::track.infrastructure.logging;
    using DataLayer;

    public partial class ReportMonthlyTimeSheet : BasePageExtended
    {
        #region Load Events

        private void Page_Load(object sender, EventArgs e)
        {

            // Validation of Functionality Permissions
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportMonthlyTimeSheet))
            {
                return;
            }

            // Labels are set on every request, not only on the first one.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {

                // The audit, with a fixed title, and the filter restore run only on the first
                // request.
                AddViewPageAudit("Ficha de Ponto Mensal", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }

        }

        private void loadLanguageResources()
        {

            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, "Ficha de Ponto Mensal");
            SetActiveMenuItems("ParentReports", "ReportMonthlyTimeSheet");

            PageHeaderLabel.Text = "Ficha de Ponto Mensal";
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Hides the tree for own-data users and starts both report fields as empty tables.
        /// </summary>
        private void InitData()
        {

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            result = new DataTable();
            selectedEmployees = new DataTable();
        }

        /// <summary>
        /// Saves the date filters first, outside the try block, so they are kept even when the
        /// query fails; then it gathers employee ids as strings, queries the data and stores the
        /// report rows and the employee table in the fields.
        /// </summary>
        private void GenerateData()
        {

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            try
            {

                ArrayList selectedEmployee = new ArrayList();

                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                {

                    // An own-data user gets a list with just their own employee id.
                    selectedEmployee.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

                }
                else
                {

                    List<Guid> selectedData = SelectionTree.GetSelectedEmployees();

                    // Clears result before returning, as the click handler still calls
                    // GenerateReport.
                    if (selectedData.Count == 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                        result = null;
                        return;
                    }

                    foreach (Guid id in selectedData)
                    {
                        selectedEmployee.Add(id.ToString());
                    }

                }

                //Para Impressão da Ficha de Ponto Mensal tem de ser colocado o pars UseForPrintMonthlyTimeSheet a true

                DataTable dtReport = new DataTable();
                DataTable dtEmployee = new DataTable();

                DataTable dt1 = new DataTable();
                DataTable dt2 = new DataTable();
                DataTable dt3 = new DataTable();
                DataTable dt4 = new DataTable();
                DataTable dt5 = new DataTable();
                DataTable dt6 = new DataTable();
                DataTable dt7 = new DataTable();
                DataTable dt8 = new DataTable();
                DataTable dt9 = new DataTable();
                DataTable dt10 = new DataTable();

                // Only dtReport and dtEmployee are kept from this call, and every other out table
                // is dropped after it; the date edits are passed as picked, with no widening to
                // whole days.
                logicReportGeneral.ConsultData(TimeTrackLogic.Logic, selectedEmployee, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor, 
                    false, false, false, false, false,
                        out dtReport, out dt2, out dt3, out dt6, out dt8, out dtEmployee, out dt4, out dt5, out dt7, out dt9, out dt10, false, true, // UseForPrintMonthlyTimeSheet a true
                        exportToExcel:false,
                        scouting:false,
                        employeeData:true,
                        decimalHours:false,
                        considerChangeLimitEdit:false);

                result = dtReport;
                selectedEmployees = dtEmployee;

                // In demo mode an info alert warns that the data may not match the filters, and
                // the report is still built.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo == true)
                {
                    ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");
                }


            }
            catch (Exception ex)
            {

                // A failure logs the exception, clears result and shows an error alert;
                // GenerateReport then also takes its no-data branch and shows its own alert.
                AppLog.Log.Error("", ex);
                result = null;
                ShowAlertBox(Resources.Localization.Resx.AnErrorOccurred, "Error", "");

            }

        }

        /// <summary>
        /// Opens the time sheet in the viewer from the result and selectedEmployees fields; a null
        /// or empty result hides the viewer and shows an info alert instead.
        /// </summary>
        private void GenerateReport()
        {

            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            XtraReportMonthlyTimeSheet xtraReportMonthlyTimeSheet = new XtraReportMonthlyTimeSheet(TimeTrackLogic.Logic);
            // The report gets the date edit values as they are and the same fixed title used for
            // the page header and the audit.
            xtraReportMonthlyTimeSheet.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "Ficha de Ponto Mensal", TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb cs = new CachedReportSourceWeb(xtraReportMonthlyTimeSheet);
            ASPxWebDocumentViewer1.OpenReport(cs);
        }

        #endregion

        #region Button Events

        /// <summary>
        /// A start later than the end is rejected, while an equal day passes; GenerateReport runs
        /// right after GenerateData, which is why GenerateData clears result on its early exits.
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {

            //Validar se a data Inicial é menor que a final
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            GenerateData();
            GenerateReport();

        }

        #endregion

    }
}
