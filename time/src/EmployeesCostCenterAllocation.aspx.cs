/*
 * Shows cost-center allocation rows for a date range. The rows are kept in the shared
 * TimeTrackLogic.GridDataTable and bound to ASPxGridView1. On first load the page sets its labels,
 * records an audit entry, clears the table and restores the date filters saved on EmployeeDetails.
 * Every request then rebinds the grid from that table. Consult checks the date order and calls
 * GetTable, which saves the dates back as filters, queries the chosen employees and rebinds. A row
 * command deletes one allocation by id and runs the query again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.infrastructure.export;
using track.application.Dtos;
using track.application.Dtos.Helpers;
using track.application.Dtos.Aggregates;

public partial class EmployeesCostCenterAllocation : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        // The access check comes first, and a failed check returns before anything is bound.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalEmployeesCostCenterAllocation, null)) return;

        if (!this.IsCallback && !this.IsPostBack)
        {
            loadLanguageResources();
            AddViewPageAudit("EmployeesCostCenterAllocation", "");        
            InitData();          
        }
        // This runs on every request, postbacks and callbacks included, so the grid always shows
        // whatever InitData or GetTable last left in GridDataTable, which is null after first
        // load.
        BindGridDataTable(ASPxGridView1);
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, "Alocação centros de custo");
        
        SetActiveMenuItems("ParentEmployees", "EmployeesCostCenterAllocation");

        //Set Language Properties
        PageHeaderLabel.Text = "Alocação centros de custo";
        
        ASPxLabelDepartments.Text = Resx.Departments + ":";
        ASPxLabelStartDate.Text = Resx.StartDate + ":";
        ASPxLabelEndDate.Text = Resx.EndDate + ":";
        ASPxButtonConsult.Text = Resx.Consult;

        ConfigureGridResources(ASPxGridView1);
    }
    private void GetTable()
    {
        TimeTrackLogic.GridDataTable = new System.Data.DataTable();
        // Writing the dates back to EmployeeDetails lets InitData restore them the next time the
        // page is opened.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;
        // For OnlyIsDataBool roles the tree is hidden by InitData, so the query is limited to the
        // logged-in employee's id.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // The start is cut to midnight with .Date, while the end date goes through
            // AppConstants.GetEndDay.
            TimeTrackLogic.GridDataTable = TimeTrackLogic.DbMethods.GetEmployeesCostCenterAllocation(TimeTrackLogic.LoggedIdEmployees.ToString(),
                ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));
        }
        else
        {
            var selectedNodes = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Employee);
            // GridDataTable was already replaced by an empty table above, so after this warning
            // the grid shows no rows rather than the previous result.
            if (selectedNodes.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }
            // The ids are joined as quoted, comma-separated text, e.g. ids a and b give 'a', 'b'.
            var employeeIds = string.Join(", ", selectedNodes.Select(dto => $"'{dto.Id}'"));
            TimeTrackLogic.GridDataTable = TimeTrackLogic.DbMethods.GetEmployeesCostCenterAllocation(employeeIds,
                ASPxDateEditStartDate.Date.Date, AppConstants.GetEndDay(ASPxDateEditEndDate.Date));
        }
        if(TimeTrackLogic.GridDataTable.Rows.Count==0)
            ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

        BindGridDataTable(ASPxGridView1);
    }
    private void InitData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            ASPxLabelDepartments.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
        }

        // Clearing the table here means first load shows an empty grid instead of a result left
        // from an earlier visit.
        TimeTrackLogic.GridDataTable = null;
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Only a start after the end is rejected, so a single-day range with equal dates passes.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }
        GetTable();
    }
    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        try
        {            string id = e.CommandArgument.ToString();
            // CommandArgument must be Guid text, because Guid.Parse throws on anything else; that
            // exception is logged in the catch and the grid is then not refreshed.
            TimeTrackLogic.Logic.CrudService.Delete<EmployeeCostCenterAllocationDto>(Guid.Parse(id));
            GetTable();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error refuse absence", ex);
        }
    }
}
