/*
 * Shows a daily summary per employee over a date range as a DevExpress report. It covers the
 * employees picked in a selection tree, or only the signed-in employee for a role limited to its
 * own data. Page_Load checks access and localises labels; on the first request it also loads the
 * shared date filters and runs InitData, which hides the tree for restricted roles and gives
 * result and selectedEmployees empty schemas. The button handler validates the range, then
 * GenerateData fills result and selectedEmployees through
 * logicReportEmployeeDayResumeWithoutSchedule.ConsultData. GenerateReport then renders them, or
 * hides the viewer when result is null or has no rows.
 */
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.application.Reporting;
using track.domain;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using track.resources;
using Resources = track.resources.Resources;

public class ReportEmployeeDayResumeWithoutSchedule : BasePageExtended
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
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsDayResume))
            return;

        loadLanguageResources();
        // Date defaults and InitData run only outside postbacks and callbacks, so user edits are
        // not overwritten.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("DayResumeWithoutSchedule");

            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.DayResumeWithoutSchedule);
        SetActiveMenuItems("ParentReports", "DayResumeWithoutSchedule");

        PageHeaderLabel.Text = Resources.Localization.Resx.DayResumeWithoutSchedule;

        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";

        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";

        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
    }

    private void InitData()
    {
        // A role restricted to its own data cannot choose employees, so the tree, its node
        // drop-down and its label are hidden; GenerateData uses the signed-in employee's ID
        // instead.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // These columns give result an empty schema. GenerateData replaces this table with the one
        // returned from ConsultData, so this layout holds only until the first generation.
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

        // selectedEmployees holds one row per employee, and its number column is a string, unlike
        // the int number column in result.
        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(string));
        selectedEmployees.Columns.Add("number", typeof(string));
        selectedEmployees.Columns.Add("name", typeof(string));
        selectedEmployees.Columns.Add("depName", typeof(string));
    }

    private void GenerateData()
    {
        try
        {
            // The dates are saved into the shared filters first, so they are kept even when no
            // employee is selected or the query fails.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // recolhe funcionários
            ArrayList ret = new ArrayList();
            // Employee IDs are collected as strings: either the signed-in employee's own ID, or
            // each ID chosen in the tree.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                ret.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                var employees = SelectionTree.GetSelectedEmployees();

                // Returning here clears result, so the following GenerateReport call shows no
                // earlier report.
                if (employees.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    result = null;
                    return;
                }
                foreach (var item in employees)
                    ret.Add(item.ToString());
            }

            // chama método
            DataTable tableEmployees, tableEmployees2;
            tableEmployees = new DataTable();
            tableEmployees2 = new DataTable();

            // The range covers whole days: the end date's midnight plus one day minus one second
            // gives 23:59:59 on the end day, so a one-day range runs from 00:00:00 to 23:59:59 of
            // that day. ConsultData fills both tables through ref parameters.
            logicReportEmployeeDayResumeWithoutSchedule.ConsultData(TimeTrackLogic.Logic, ret, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), ref tableEmployees, ref tableEmployees2);

            // result carries the per-day rows and selectedEmployees the employee list;
            // GenerateReport passes both to the report together.
            result = tableEmployees;
            selectedEmployees = tableEmployees2;
            // In demo mode, an info alert warns that the data may not match the filters, but the
            // report is still generated.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info");
        }
        catch (Exception ex)
        {
            // Failures are logged and shown, and result is cleared, so GenerateReport shows no
            // earlier report.
            AppLog.Log.Error("", ex);
            result = null;
            ShowAlertBox(Resources.Localization.Resx.AnErrorOccurred, "Error");
        }
    }

    private void GenerateReport()
    {
        // Reached after GenerateData. A null result, from an error or an empty selection, or a
        // result with no rows, hides the viewer and shows the no-data alert.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
        }
        else
        {
            XtraReportEmployeeDayResumeWithoutSchedule report = new XtraReportEmployeeDayResumeWithoutSchedule(TimeTrackLogic.Logic);
            // The report also receives the company name from the parameters and the localised
            // DailySummaryByEmployee title.
            report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, Resources.Localization.Resx.DailySummaryByEmployee, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb Source = new CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(Source);
        }
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // When the start is later than the end, this returns without regenerating data or the
        // report, and the viewer is not touched.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
        }
        else
        {
            // GenerateData must run first, because GenerateReport reads only the result and
            // selectedEmployees it leaves behind.
            GenerateData();
            GenerateReport();
        }
    }
}
