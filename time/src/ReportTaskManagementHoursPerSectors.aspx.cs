/*
 * Builds a report of task minutes per sector for a chosen date range. On first load, Page_Load
 * seeds the date pickers from the user's saved filters. InitData then fills the sector list, with
 * an "All" entry on top, through GetSectors. On later postbacks and callbacks the grid is rebound
 * to resultHoursPerSectors. ButtonGenerateReport_Click saves the dates back, turns the selected
 * sector ids into a quoted list, queries the minutes, appends a total row and binds the result.
 * ASPxGridView1_HtmlRowPrepared then shows a done or not-done icon on each data row.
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
using System.Drawing;
using System.Web.UI.WebControls;
using DevExpress.Utils;
public partial class ReportTaskManagementHoursPerSectors : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelDep;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxGridView ASPxGridView1;
    protected GenericExport btnExport;

  protected void Page_Load(object sender, EventArgs e)
    {
        // Access is checked before anything else; on failure the method stops, so no labels are
        // localized and no data is loaded for this request.
        if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        // Runs on every request, not only the first, so captions are set again each time the page
        // is rebuilt.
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
            // Postbacks and grid callbacks rebind to the table from the last report run, so paging
            // or sorting still shows that data after the page is rebuilt.
            ASPxGridView1.DataSource = resultHoursPerSectors;
            ASPxGridView1.DataBind();
        }
    }

    private void loadLanguageResources()
    {

        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.TaskManagement, track.resources.Resources.Localization.Resx.HoursPerSector);
        SetActiveMenuItems("ParentTaskManagement", "HoursPerSector");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.HoursPerSector;
        ASPxLabelDep.Text = track.resources.Resources.Localization.Resx.Sectors + ":";
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.Consult;


        // Each column is cast to GridViewDataTextColumn to read its Name, so every grid column
        // must be of that type. Captions are matched by that name, so renaming a column in the
        // markup leaves its caption untranslated.
        for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
        {
            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("task"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Task;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("sector"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Sector;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("hasDone"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Concluded;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.TotalMinutes;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Value;
        }

    }

    private void InitData()
    {
        // An empty table is bound first, so the grid shows no rows until a report is requested.
        resultHoursPerSectors = new DataTable();
        ASPxGridView1.DataSource = resultHoursPerSectors;
        ASPxGridView1.DataBind();

        // The list box sits inside the drop-down's template and is found by the id "listBox".
        // GetSectors must run before the binding below because it fills _dtSectors.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        GetSectors();

        listBox.Items.Clear();
        listBox.DataSource = _dtSectors;
        listBox.ValueField = "idSectors";
        listBox.TextField = "name";
        listBox.DataBind();

    }

    private void GetSectors()
    {
        DataTable auxSectors;
        // Users allowed all sectors get the full list; other users get only the sectors linked to
        // their user id.
        if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable)
            auxSectors = TimeTrackLogic.DbMethods.GetSectors("", -1);
        else
            auxSectors = TimeTrackLogic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());


        // Clone copies only the columns, not the rows, so the "All" row can be placed at index 0
        // ahead of the real sectors.
        _dtSectors = auxSectors.Clone();

        DataRow row = _dtSectors.NewRow();

        row["idSectors"] = AppConstants.EMPTY_ID;
        row["name"] = track.resources.Resources.Localization.Resx.AllM;
        _dtSectors.Rows.InsertAt(row, 0);
        // Rows are copied through ItemArray because a DataRow that belongs to auxSectors cannot be
        // added to another table.
        for (int i = 0; i < auxSectors.Rows.Count; i++)
            _dtSectors.Rows.Add(auxSectors.Rows[i].ItemArray);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            // The chosen dates are stored before any checks, so they are kept as the user's
            // filters even when no sector is selected.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            string idsSectors = "";

            ASPxListBox list = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            if (list.SelectedItems.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectASector, "Warning", "");
                return;
            }

            foreach (ListEditItem item in list.SelectedItems)
            {
                string idSector = Convert.ToString(item.Value);
                Guid parsedId;
                // Values that are not GUIDs are skipped. For example, two selected GUIDs A and B
                // give the string 'A', 'B'.
                if (!Guid.TryParse(idSector, out parsedId))
                    continue;
                idsSectors += idsSectors == "" ? string.Format("'{0}'", idSector) : string.Format(", '{0}'", idSector);
            }

            // Reached when no selected value parsed as a GUID, so the query never runs with an
            // empty list.
            if (idsSectors == "")
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectASector, "Warning", "");
                return;
            }

            // The end date is widened to the last second of its day, so an end date at midnight
            // becomes 23:59:59 of that same day and the whole day counts.
            resultHoursPerSectors = TimeTrackLogic.DbMethods.GetSectorTime(idsSectors, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), false);

            int total = 0;
            foreach (DataRow dr in resultHoursPerSectors.Rows)
            {
                total += Convert.ToInt32(dr["totalMinutes"]);
            }
            

            // The total row is built after the sum, so numberOfTasks counts only data rows. For
            // example, rows of 30 and 45 minutes give totalMinutes 75 and numberOfTasks 2.
            DataRow totalRow = resultHoursPerSectors.NewRow();
            totalRow["task"] = track.resources.Resources.Localization.Resx.Total;
            totalRow["totalMinutes"] = total;
            totalRow["numberOfTasks"] = resultHoursPerSectors.Rows.Count;
            resultHoursPerSectors.Rows.Add(totalRow);
            ASPxGridView1.DataSource = resultHoursPerSectors;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are only logged: the grid keeps its previous binding and the user sees no
            // alert.
            AppLog.Log.Error("", ex);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows carry the icon templates; header, footer and group rows are left
            // alone.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;
            var grid = sender as ASPxGridView;

            System.Web.UI.WebControls.Image ImageHasDone = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageHasDone");
            System.Web.UI.WebControls.Image ImageNotHasDone = (System.Web.UI.WebControls.Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotHasDone");

            // Both icons are hidden first, so exactly one of them ends up visible, chosen by the
            // row's done value.
            ImageHasDone.Visible = false;
            ImageNotHasDone.Visible = false;

            if (Conversions.GetBool(grid.GetRowValues(e.VisibleIndex, "done"), false))
                ImageHasDone.Visible = true;
            else ImageNotHasDone.Visible = true;

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }
}
