/*
 * Builds the daily summary report for task management. Page_Load checks module access and
 * localizes the labels. On the first request only, it also fills both date editors from the
 * filters stored in EmployeeDetails and prepares the result and selectedEmployees tables. A report
 * click first rejects a start date after the end date, then runs GenerateData and GenerateReport
 * in that order, and those two methods share both tables. GenerateData saves the dates back as
 * filters, collects employee ids, queries rows and drops employees without rows; GenerateReport
 * shows a notice when result is null or empty, otherwise hands both tables to the report shown in
 * the viewer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.logging;
using track.domain.Helpers;
using track.application.Reporting;
using track.resources.Resources.Localization;

public class ReportTaskManagementDayResume : BasePageExtended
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

	private void Page_Load(object sender, EventArgs e)
	{
		// The ?. operators turn a missing TimeTrackLogic or licence into a null module argument
		// instead of throwing here; when access fails the page stops before localizing or loading
		// data.
		if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
		{
			return;
		}

		loadLanguageResources();

		// Date editors and tables are set only on the first request, so later postbacks keep the
		// dates the user entered.
		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("ReportDailySummary", "");

			ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
			ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

			this.InitData();
		}
	}
	private void loadLanguageResources()
	{
		UpdateBreadcrumbText(Resx.TaskManagement, Resx.ReportDailySummary);
		SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementDayResume");

		PageHeaderLabel.Text = Resx.ReportDailySummary;

		this.ASPxLabel1.Text = Resx.Employees + ":";
		this.ASPxLabel3.Text = Resx.StartDate + ":";
		this.ASPxLabel2.Text = Resx.EndDate + ":";
		ASPxButtonReport.Text = Resx.GenerateReport;
	}
	private void InitData()
	{
		// When the role's OnlyIsDataBool flag is set, the employee tree, its dropdown and its
		// label are hidden, because GenerateData then uses only the EmployeeDetails employee.
		if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
		{
			this.SelectionTree.TreeDeps.Enabled = false;
			this.SelectionTree.TreeDeps.Visible = false;
			this.SelectionTree.DdNodes.Visible = false;
			this.ASPxLabel1.Visible = false;
		}

		// Defines the column layout of result; GenerateData later replaces result with the table
		// returned by the query.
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

        // selectedEmployees holds one row per chosen employee (id, number, name, department);
        // GenerateData appends to it and the report receives it alongside result.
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
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

			List<string> idEmp = new List<string>();
            // empIds becomes a comma-separated list of quoted ids passed to ConsultData, e.g. ids
            // 7 and 9 give "'7', '9'".
            string empIds = "";

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
			{
				idEmp.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
				empIds = $"'{TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()}'";
                selectedEmployees.Rows.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), this.EmployeeDetails.Employee.Number, this.EmployeeDetails.Employee.Name, this.EmployeeDetails.Department.Name);
            }				
			else
			{
				var employees = this.SelectionTree.GetSelectedNodesReport();

				// With no employee chosen, result is cleared, so the GenerateReport call that
				// follows also shows its no-data notice after this warning.
				if (employees.Count == 0)
				{
					ShowAlertBox(track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
					result = null;
					return;
				}

                foreach (var emp in employees)
				{
					idEmp.Add(emp.IdEmployees.ToString());
					if (empIds != "")
						empIds += ", ";
					empIds += $"'{emp.IdEmployees.ToString()}'";

                    selectedEmployees.Rows.Add(emp.IdEmployees.ToString(), emp.Number, emp.Name, emp.DepartmentName);
                }
			}

			var dr = new DataTable();

			logicReportTaskManagementDayResume.ConsultData(TimeTrackLogic.Logic, empIds, ASPxDateEdit1.Date, ASPxDateEdit2.Date, ref dr);

            // Sorting the default view by number and copying it with ToTable yields a new table in
            // employee-number order; a query table without a number column throws and reaches the
            // outer catch.
            DataView dv = dr.DefaultView;
            dv.Sort = "number";
            dr = dv.ToTable();

            // A failure while pruning is only logged: result is still assigned and
            // selectedEmployees keeps employees that have no rows.
            try
            {
                //Remove employees selected that don't have results
                var newSelectedEmployees = selectedEmployees.Copy();

                // The original table is enumerated while rows are removed from the copy, since
                // removing rows from the table being iterated would break the enumeration.
                foreach (DataRow row in selectedEmployees.Rows)
                {
                    // Query rows carry the id in idEmployees, while selectedEmployees uses
                    // idEmployee; an employee with no matching query row is removed so the report
                    // lists only employees with data.
                    string exp = $"idEmployees = '{row["idEmployee"]}' ";
                    DataRow[] rs = dr.Select(exp);

                    if (rs.Length == 0)
                    {
                        DataRow[] r = newSelectedEmployees.Select($"idEmployee = '{row["idEmployee"]}'");
                        if (r.Length > 0)
                            newSelectedEmployees.Rows.Remove(r[0]);
                    }
                }
                selectedEmployees = newSelectedEmployees;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);        
            }
           
			result = dr;

		}
		catch (Exception ex)
		{
			// Any failure is logged and shown, and result is cleared.
			AppLog.Log.Error("", ex);
			result = null;
			ShowAlertBox(track.resources.Resources.Localization.Resx.AnErrorOccurred, "Error");
		}
	}
	private void GenerateReport()
	{
		// A null result covers both the missing-selection case and a failed query.
		if (result == null || result.Rows.Count == 0)
		{
			ASPxWebDocumentViewer1.Visible = false;
			ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
			return;
		}

		var report = new XtraReportReportTaskManagementDayResume(TimeTrackLogic.Logic);

		// The report receives both tables, the chosen date range and the company name from the
		// parameters.
		report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, track.resources.Resources.Localization.Resx.DaillySummary, TimeTrackLogic.BrandConfig);

		ASPxWebDocumentViewer1.Visible = true;
		var reportSourceRequestResult = new CachedReportSourceWeb(report);
		ASPxWebDocumentViewer1.OpenReport(reportSourceRequestResult);
	}

	protected void ButtonGenerateReport_Click(object sender, EventArgs e)
	{
		// Equal dates pass; only a start after the end is refused, and this happens before any
		// filter is saved.
		if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
		{
			ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
			return;
		}

		GenerateData();
		GenerateReport();
	}
}
