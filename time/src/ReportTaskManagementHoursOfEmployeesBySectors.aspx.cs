/*
 * Shows a grid of employee minutes and cost per task sector for the selected tree nodes and date
 * range, ending with a totals row. The first request fills the dates from stored filters and binds
 * an empty table. Every later postback or callback rebinds the grid to resultEmployeesBySectors,
 * which the click handler replaces with fresh query results plus the totals row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using track.infrastructure.logging;
using track.domain.Helpers;
using track.resources.Resources.Localization;

public class ReportTaskManagementHoursOfEmployeesBySectors : BasePageExtended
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
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
        {
            return;
        }

		loadLanguageResources();

		if (!IsCallback && !IsPostBack)
		{
			AddViewPageAudit("HoursOfEmployeesBySectors", "");

			ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
			ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

			InitData();
		}
		else
		{
			ASPxGridView1.DataSource = resultEmployeesBySectors;
			ASPxGridView1.DataBind();
		}
	}
	private void loadLanguageResources()
	{
		UpdateBreadcrumbText(Resx.TaskManagement, Resx.HoursOfEmployeesBySectors);
		SetActiveMenuItems("ParentTaskManagement", "HoursOfEmployeesBySectors");

		PageHeaderLabel.Text = Resx.HoursOfEmployeesBySectors;

		ASPxLabel3.Text = Resx.StartDate + ":";
		ASPxLabel2.Text = Resx.EndDate + ":";
		ASPxLabel1.Text = Resx.Employees + ":";
		ASPxButtonReport.Text = Resx.Consult;

		// Captions are matched by column Name, so every grid column must be a
		// GridViewDataTextColumn or the cast throws.
		for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
		{
			if (((DevExpress.Web.GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("task"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Task;
			}

			if (((DevExpress.Web.GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("sector"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Sector;
			}

			if (((DevExpress.Web.GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeeNumber"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Number;
			}

			if (((DevExpress.Web.GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.TotalMinutes;
			}

			if (((DevExpress.Web.GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Value;
			}

			if (((DevExpress.Web.GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employee"))
			{
				ASPxGridView1.Columns[i].Caption = Resx.Employee;
			}
		}
	}
    private void InitData()
    {
        resultEmployeesBySectors = new DataTable();

        ASPxGridView1.DataSource = resultEmployeesBySectors;
        ASPxGridView1.DataBind();
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Selected node ids are quoted and comma-joined, e.g. "'3', '8'"; the emptiness check
            // below looks at the dropdown text instead.
            string taskIds = "";
            foreach (TreeListNode node in this.SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (taskIds != "")
                    taskIds += ", ";
                taskIds += $"'{((track.domain.Entities.TreeDto)node.DataItem).Id.ToString()}'";
            }

            if (string.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            var db = TimeTrackLogic.DbMethods;

            // The range covers whole days, from 00:00:00 of the start date to 23:59:59 of the end
            // date.
            resultEmployeesBySectors = db.GetEmployeeSector(taskIds, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

            int countMinutes = 0;
            double countCost = 0;

            // totalMinutes must be numeric in every row, since Convert.ToInt32 throws on DBNull;
            // cost goes through Conversions.GetDouble with 0 passed as the default.
            foreach(DataRow row in resultEmployeesBySectors.Rows)
            {
                countMinutes += Convert.ToInt32(row["totalMinutes"]);

                countCost += Conversions.GetDouble(row["cost"], 0);
            }

            // The totals row puts the Total label in the task column and leaves the other columns
            // empty; because it is added to the same table, it is bound together with the query
            // rows.
            DataRow drTotal = resultEmployeesBySectors.NewRow();

            drTotal["task"] = Resx.Total;
            drTotal["totalMinutes"] = countMinutes;
            drTotal["cost"] = countCost;

            // Add the new row to the DataTable
            resultEmployeesBySectors.Rows.Add(drTotal);

            ASPxGridView1.DataSource = resultEmployeesBySectors;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are only logged; the grid keeps the table it was bound to earlier in the
            // request.
            AppLog.Log.Error("", ex);
        }
    }
}
