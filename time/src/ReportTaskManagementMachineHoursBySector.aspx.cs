/*
 * Reports machine time per sector for selected machines over a date range. On first load,
 * Page_Load seeds the date pickers from the user's saved filters. InitData then fills the machine
 * list, headed by an "All" entry, through GetSectors. Later postbacks and callbacks rebind
 * resultMachinesBySectors. ButtonGenerateReport_Click checks the date order, saves the dates and
 * builds a quoted list of the selected machine ids. It then queries the times and appends a total
 * row of minutes and cost before binding.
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
public partial class ReportTaskManagementMachineHoursBySector : BasePageExtended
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
        // A failed access check ends the load before any setup.
        if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;
        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MachineHoursBySector", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
        else
        {
            // The grid is rebound to the last result on each postback and callback, so its paging
            // and sorting keep showing the data.
            ASPxGridView1.DataSource = resultMachinesBySectors;
            ASPxGridView1.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.TaskManagement, track.resources.Resources.Localization.Resx.MachineHoursBySector);
        SetActiveMenuItems("ParentTaskManagement", "MachineHoursBySector");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.MachineHoursBySector;
        ASPxLabel3.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelDep.Text = track.resources.Resources.Localization.Resx.Machines + ":";
        ASPxLabel2.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.Consult;


        // Captions are assigned by matching each column's Name; the cast requires every column to
        // be a GridViewDataTextColumn.
        for (int i = 0; i < ASPxGridView1.Columns.Count; i++)
        {
            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("task"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Task;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("sector"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Sector;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("machine"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Machine;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("totalMinutes"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.TotalMinutes;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("cost"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.Value;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeeFinished"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.WhoFinished;

            if (((GridViewDataTextColumn)ASPxGridView1.Columns[i]).Name.Equals("employeestarted"))
                ASPxGridView1.Columns[i].Caption = track.resources.Resources.Localization.Resx.WhoStarted;
        }

    }

    private void InitData()
    {
        resultMachinesBySectors = new DataTable();
        ASPxGridView1.DataSource = resultMachinesBySectors;
        ASPxGridView1.DataBind();

        // The list box sits inside the drop-down template. GetSectors must run before the binding
        // because it fills _dtMachines, which the list binds to.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        GetSectors();
        listBox.Items.Clear();
        listBox.DataSource = _dtMachines;
        listBox.ValueField = "idMachines";
        listBox.TextField = "name";
        listBox.DataBind();

    }

    private void GetSectors()
    {
        // Only enabled machines are loaded. The list is rebuilt in a copy of their schema so that
        // an "All" entry can lead it.
        DataTable auxMachines = TimeTrackLogic.DbMethods.getAllMachinesEnabled();


        _dtMachines = auxMachines.Clone();

        DataRow row = _dtMachines.NewRow();

        // Columns are addressed by SearchMachineResult positions rather than by name. The enum
        // order must therefore match the column order of the table returned by
        // getAllMachinesEnabled.
        row[(int)SearchMachineResult.idMachines] = AppConstants.EMPTY_ID;
        row[(int)SearchMachineResult.name] = track.resources.Resources.Localization.Resx.AllM;
        _dtMachines.Rows.InsertAt(row, 0);
        // Copying through ItemArray is needed because a row owned by auxMachines cannot be added
        // to _dtMachines.
        for (int i = 0; i < auxMachines.Rows.Count; i++)
            _dtMachines.Rows.Add(auxMachines.Rows[i].ItemArray);
    }

    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {

           
            // A reversed range is rejected before anything is saved, so the stored filters keep
            // their previous values.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Only a range that passed the check reaches the stored filters, which seed the
            // pickers on the next first load.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;



            string idsMachines = "";

            ASPxListBox list = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            if (list.SelectedItems.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectAMachine, "Warning", "");
                return;
            }

            foreach (ListEditItem item in list.SelectedItems)
            {
                string idMachine = Convert.ToString(item.Value);
                Guid parsedId;
                // Selected values that are not GUIDs are dropped. For example, machines A and B
                // give 'A', 'B'.
                if (!Guid.TryParse(idMachine, out parsedId))
                    continue;
                idsMachines += idsMachines == "" ? string.Format("'{0}'", idMachine) : string.Format(", '{0}'", idMachine);
            }

            // Hit when no selected value parsed as a GUID, so the query is never run with an empty
            // list.
            if (idsMachines == "")
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectAMachine, "Warning", "");
                return;
            }

            // The end of the range is moved to 23:59:59 of the end day, so that whole day is
            // counted.
            resultMachinesBySectors = TimeTrackLogic.DbMethods.GetMachinesSector(idsMachines, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));


            int total = 0;
            double totalCost = 0;

            foreach (DataRow dr in resultMachinesBySectors.Rows)
            {
                total += Convert.ToInt32(dr["totalMinutes"]);
                // Cost is read through Conversions.GetDouble with 0 as the default, while minutes
                // use Convert.ToInt32. For example, rows of 30 minutes at 12.5 and 45 minutes at
                // 7.5 give a total row of 75 and 20.
                totalCost += (double)Conversions.GetDouble(dr["cost"],0);
            }



            // Only task, totalMinutes and cost are set on the total row; its other columns stay
            // empty.
            DataRow totalRow = resultMachinesBySectors.NewRow();
            totalRow["task"] = track.resources.Resources.Localization.Resx.Total;

            totalRow["totalMinutes"] = total;
            totalRow["cost"] = totalCost;

            resultMachinesBySectors.Rows.Add(totalRow);
            ASPxGridView1.DataSource = resultMachinesBySectors;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            // Errors are logged without an alert, leaving the grid as it was.
            AppLog.Log.Error("", ex);
        }
    }
}
