/*
 * Serves a page that lists access movements for the chosen employees over a date range as a
 * DevExpress report. The page keeps one result2 table. InitData and GenerateData each shape it
 * from a query, empty its rows and add an extraInfo column, and LoadEmployeeData then appends each
 * employee's rows to it. The report button checks the range, runs GenerateData and then
 * GenerateReport, which hides the viewer when the table is null or empty and otherwise passes the
 * table to the movements XtraReport. Load errors are logged or swallowed, so a failed query
 * appears only as missing rows or as the no-data alert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataLayer;
using DevExpress.Web;
using track.infrastructure.reporting.XtraReports;
using track.application;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.application.Reporting;
using track.application.Interfaces;
using track.application.Logic;

namespace time.track_portal.PortalDev.Reports
{
    public partial class ReportAccessMoviments : BasePageExtended
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsMoviments))
                return;

            loadLanguageResources();

            // The dates are filled before InitData because its schema query reads both pickers.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AccessMovements");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            //Breadcrumb
            UpdateBreadcrumbText(Resx.Devices, Resx.AccessMovements);

            SetActiveMenuItems("ParentDevices","AccessMovements");

            //page
            PageHeaderLabel.Text = Resx.AccessMovements;
            ASPxLabel1.Text = Resx.Employees + ":";
            ASPxLabel3.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.EndDate + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }

        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // This query is used only for its table schema. The rows are cleared and an extraInfo
            // column is added, and LoadEmployeeData later appends rows to that shape.
            result2 = TimeTrackLogic.DbMethods.GetAccessMovimentsFrominterval(AppIdentifiers.idEmployee.ToString(), ASPxDateEdit1.Date, ASPxDateEdit2.Date);
            try
            {
                if (result2 != null)
                {
                    result2.Rows.Clear();
                    result2.Columns.Add("extraInfo");
                }
            }
            catch
            {
            }
        }

        private void GenerateData()
        {
            try
            {
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
                // Re-running the schema query on each click gives a fresh table, so rows and the
                // extraInfo column from an earlier click do not carry over.
                result2 = TimeTrackLogic.DbMethods.GetAccessMovimentsFrominterval(AppIdentifiers.idEmployee.ToString(), ASPxDateEdit1.Date, ASPxDateEdit2.Date);
                try
                {
                    if (result2 != null)
                    {
                        result2.Rows.Clear();
                        result2.Columns.Add("extraInfo");
                    }
                }
                catch
                {
                }
                if (result2 != null) result2.Rows.Clear();
                // With the OnlyIsDataBool role flag set, only the employee held in EmployeeDetails
                // is loaded and the hidden tree is ignored.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    LoadEmployeeData(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    List<Guid> empList = SelectionTree.GetSelectedEmployees();
                    // An empty selection returns here with result2 still empty. After this
                    // warning, ButtonGenerateReport_Click still calls GenerateReport, which then
                    // also shows its no-data alert.
                    if (empList.Count == 0)
                    {
                        ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                        return;
                    }

                    foreach (Guid empId in empList)
                        LoadEmployeeData(empId.ToString());
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            try
            {
                // The start is cut to midnight and the end is pushed to the last second of the end
                // day, so an end date D covers movements up to D 23:59:59.
                DataTable d = TimeTrackLogic.DbMethods.GetAccessMovimentsFrominterval(idEmployee, this.ASPxDateEdit1.Date.Date, this.ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                if (d != null)
                {
                    for (int i = 0; i < d.Rows.Count; i++)
                    {
                        // Each source row's values fill the columns in order, so the extra
                        // extraInfo column stays empty. A failure for one employee is swallowed
                        // here, and the caller's loop moves on to the next employee.
                        result2.Rows.Add(d.Rows[i].ItemArray);
                    }
                }
            }
            catch { }
        }

        private void GenerateReport()
        {
            if (result2 == null || result2.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            EmplNotTratedMovsXtraReport report = new EmplNotTratedMovsXtraReport(TimeTrackLogic.Logic, Resx.AccessMovements);
            // The report receives the same day-widened bounds that were used for the query.
            report.addData(result2, this.ASPxDateEdit1.Date.Date, this.ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), Resx.AccessMovements, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // A reversed range stops before GenerateData, leaving result2 and the viewer as they
            // were.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            GenerateData();

            GenerateReport();
        }
    }
}
