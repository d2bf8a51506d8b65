/*
 * Reports task time per sector for the tasks picked in a selection tree over a date range. On
 * first load, Page_Load seeds the date pickers from the user's saved filters and binds an empty
 * grid through InitData. On postbacks and callbacks it rebinds resultHoursPerTaskPerSectors.
 * ButtonGenerateReport_Click saves the dates and joins the selected tree node ids into a quoted
 * list. It then queries task details with sectors and binds the result as returned, without adding
 * a total row.
 */
using System;
using System.Data;
using System.Web.UI;
using track.application.Models;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting.XtraReports;
using DevExpress.Web;
using track.domain.Constants;
using track.application.Dtos;
using System.Web.UI.WebControls;
using DevExpress.Utils;
public partial class ReportTaskManagementHoursPerTaskPerSectors : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelDep;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

  protected void Page_Load(object sender, EventArgs e)
    {
        // A failed access check ends the load before localization or data setup.
        if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursOfTasksBySectors", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
        else
        {
            // Rebinding the last result on every postback and callback keeps grid paging and
            // sorting working after the page is rebuilt.
            ASPxGridView1.DataSource = resultHoursPerTaskPerSectors;
            ASPxGridView1.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.TaskManagement, track.resources.Resources.Localization.Resx.HoursOfTasksBySectors);
        SetActiveMenuItems("ParentTaskManagement", "HoursOfTasksBySectors");

        // Called before the caption loop below, which then sets each column's caption by matching
        // the column's Name.
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.HoursOfTasksBySectors;
        ASPxLabelDep.Text = track.resources.Resources.Localization.Resx.Tasks + ":";
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.Consult;

        // Each column is cast to GridViewDataTextColumn before its Name is read, so every grid
        // column must be of that type.
        for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
        {
            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("task"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Task;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("sector"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Sector;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeeNumber"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Number;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employee"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Employee;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("machine"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Machine;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.TotalMinutes;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Value;
        }

    }

    private void InitData()
    {
        // An empty table is bound so the grid starts without rows until a report is run.
        resultHoursPerTaskPerSectors = new DataTable();
        ASPxGridView1.DataSource = resultHoursPerTaskPerSectors;
        ASPxGridView1.DataBind();

    }


    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // The dates are saved as the user's filters before the try block, so they persist even if
        // the query later fails.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

        try
        {
            
            string ids = "";


            // Each selected node's DataItem is cast to TreeDto and its Id is quoted. For example,
            // nodes with ids A and B give 'A', 'B'.
            foreach (DevExpress.Web.ASPxTreeList.TreeListNode tln in SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (ids != "")
                {
                    ids += ", ";
                }
                ids += string.Format("'{0}'", ((track.domain.Entities.TreeDto)tln.DataItem).Id.ToString());

            }

            // The check reads the drop-down text rather than the ids list; an empty text means no
            // task was chosen, and the query is not run.
            if(String.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToChooseATask, "Error", "");
                return;
            }

            // The end date is stretched to 23:59:59 of its day, so the last day is fully included.
            resultHoursPerTaskPerSectors = TimeTrackLogic.DbMethods.GetTaskDetailsWithSectors(ids, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

            ASPxGridView1.DataSource = resultHoursPerTaskPerSectors;
            ASPxGridView1.DataBind();

        }
        catch (Exception ex)
        {
            // Failures are only logged: no alert is shown and the grid keeps its earlier data.
            AppLog.Log.Error("",ex);
        }
    }
}
