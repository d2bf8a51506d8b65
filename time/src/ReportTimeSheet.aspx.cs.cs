/*
 * Builds the timesheet report page for a start and end date. Page_Load prefills the dates from
 * filters stored on Logic.EmployeeDetails. The button checks the date order, then GenerateData
 * queries the timesheet data and GenerateReport renders it. These two methods share state through
 * the result, selectedEmployees and TotalEmployees members, so GenerateData must run first. Any
 * failure or empty selection leaves result null, which GenerateReport shows as the no-data alert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.resources;
using track.domain.Entities;
using track.domain.Helpers;
using DevExpress.XtraReports.Web;
using track.application;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

public partial class ReportTimeSheet : BasePageExtended
{
    #region FormLoad
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportTimeSheet))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Timesheet", "");
            // The dates come from filters that GenerateData writes back, so the last used range is
            // shown again on the next visit.
            ASPxDateEdit1.Date = Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, "Timesheet");
        SetActiveMenuItems("ParentReports", "ReportTimesheet");

        PageHeaderLabel.Text = "Timesheet";
        ASPxLabel1.Text = Resources.Localization.Resx.Employees +":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;

    }
    private void InitData()
    {
        // Data-restricted users get no tree; GenerateData then reports only on their own employee
        // id.
        if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Starts both shared tables empty on the first load.
        result = new DataTable();
        selectedEmployees = new DataTable();
    }
    #endregion

    #region Methods
    private void GenerateData()
    {
        try
        {
            // Saved before querying so the range is remembered even if the query later fails.
            Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // ConsultData receives employee ids as strings in an ArrayList.
            ArrayList empsList = new ArrayList();
            if (Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                empsList.Add(Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                // This local list of Guids shadows the selectedEmployees member, which is assigned
                // as a DataTable further down.
                List<Guid> selectedEmployees = SelectionTree.GetSelectedEmployees();
                // Without a selection result is cleared and the method returns before querying.
                if (selectedEmployees.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    result = null;
                    return;
                }

                foreach (Guid id in selectedEmployees)
                    empsList.Add(id.ToString());
            }
            // ConsultData fills these locals by ref. They are copied to the members only after it
            // returns, so an exception never replaces the members with these partly filled tables.
            DataTable resultLocal = new DataTable();
            DataTable selectedEmployeesLocal = new DataTable();
            DataTable totalEmployeesLocal = new DataTable();


            track.application.Reporting.logicReportTimesheet.ConsultData(Logic, empsList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, ref resultLocal, ref selectedEmployeesLocal, ref totalEmployeesLocal);
            result = resultLocal;
            selectedEmployees = selectedEmployeesLocal;
            TotalEmployees = totalEmployeesLocal;

            // In demo mode the data is still produced, and the user is warned that it may not
            // match the filters.
            if (Logic.Parameters.ParametersDto.PortalUseDemo)
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
        }
        catch (Exception ex)
        {
            // Setting result to null sends GenerateReport into its no-data branch, so that alert
            // also appears after the error alert.
            AppLog.Log.Error("", ex);
            result = null;
            ShowAlertBox(Resources.Localization.Resx.AnErrorOccurred, "Error");
        }
    }

    private void GenerateReport()
    {
        // Covers both failure paths of GenerateData (null) and a query that matched no rows.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
        }
        else
        {
            track.infrastructure.reporting.XtraReports.XtraReportTimesheet report = new track.infrastructure.reporting.XtraReports.XtraReportTimesheet(Logic);
            // The member tables passed here are the ones last set by GenerateData.
            report.addData(selectedEmployees, result, TotalEmployees, this.ASPxDateEdit1.Date, this.ASPxDateEdit2.Date, Logic.Parameters.ParametersDto.CompanyName, "", BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb WebRep = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(WebRep);
        }
    }
    #endregion


    #region Events
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Equal start and end dates are allowed; only a start after the end is rejected.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        // Order matters: GenerateReport reads only the members that GenerateData has just set.
        GenerateData();
        GenerateReport();
    }
    #endregion
}
