/*
 * Lists queued device commands and deletes selected ones that are not yet done. Each search fills
 * the movs table through DbMethods.GetCommands, using the status radio list, the two date pickers
 * and the devices ticked in the drop-down list box. Page_Load rebinds the grid to movs on every
 * request. The grid's paging and selection therefore keep working across postbacks and callbacks.
 * Both the consult button and the delete button end by re-querying with the same filters, so the
 * grid always shows what is stored after the action.
 */
using DevExpress.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Configuration;
using System.Web.UI;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class EmployeesDeviceComms : BasePageExtended
{
    #region "Properties"
    public string delete;
    public string yes;
    public string no;
    protected string questionDelete = "";

    #endregion

    #region "Methods"
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalDevicesSync)) return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Comms");

            loadInitialData();

            // Both pickers start on the current day, but the query in loadInitialData has already
            // run with the pickers' earlier values.
            ASPxDateEdit1.Date = DateTime.Now;
            ASPxDateEdit2.Date = DateTime.Now;
        }

        // refresh grid
        if (movs != null)
        {
            // The key field must match the column that ASPxButtonDeleteSelected_Click reads with
            // GetSelectedFieldValues, or no selection can be mapped back to a row.
            ASPxGridView1.KeyFieldName = "idCommandsDevices";
            ASPxGridView1.DataSource = movs;
            ASPxGridView1.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.Comms);
        SetActiveMenuItems("ParentDevices", "Comms");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = Resx.Comms;
        ASPxLabel1.Text = Resx.Devices + ":";
        ASPxLabel5.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";
        ASPxLabel3.Text = Resx.Filter + ":";
        ButtonImport.Text = Resx.Consult;
        ASPxButtonDeleteSelected.Text = Resx.Delete;
        questionDelete = Resx.WantDeleteSelectedRecords;
        delete = Resx.DeleteQuestion;
        yes = Resx.Confirm;
        no = Resx.Cancel;

        // Only the items with values "5", "4" and "7" get localized labels; any other item keeps
        // the text set in markup.
        for (int i = 0; i < ASPxRadioButtonList.Items.Count; i++)
        {
            if (ASPxRadioButtonList.Items[i].Value.Equals("5"))
            {
                ASPxRadioButtonList.Items[i].Text = Resx.All;
            }
            else if (ASPxRadioButtonList.Items[i].Value.Equals("4"))
            {
                ASPxRadioButtonList.Items[i].Text = Resx.ComConcluded;
            }
            else if (ASPxRadioButtonList.Items[i].Value.Equals("7"))
            {
                ASPxRadioButtonList.Items[i].Text = Resx.ComNotConcluded;
            }
        }

        ASPxLabel1.Text = Resx.Devices + ":";
    }

    private void loadInitialData()
    {
        // The list box lives inside the drop-down template, so it has to be found by its ID; a
        // renamed template control would make LB null here.
        ASPxListBox LB = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        LB.Items.Clear();
        LB.DataSource = Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        LB.ValueField = "IdDevices";
        LB.TextField = "name";
        LB.DataBind();

        // The end bound is stretched to the last second of the chosen day, so picking day D as the
        // end date gives D 23:59:59 and the whole day is included.
        movs = DbMethods.GetCommands(System.Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), AppIdentifiers.idDevices.ToString(), "", false, "", "");
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {

        // The rows are cleared before validation, so a rejected search leaves movs empty and the
        // next Page_Load binds an empty grid.
        if (movs != null) movs.Rows.Clear();  // Clear DataTable

        try
        {
            ArrayList headerOrg = new ArrayList();

            string filterId = "";

            ASPxListBox LB = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            if (LB.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectADevice, "Error");
                return;
            }
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
                return;
            }

            // Builds a quoted, comma-separated list of device IDs; ticking devices A and B gives
            // "'A', 'B'".
            foreach (ListEditItem listEditItem in LB.SelectedItems)
            {
                if (listEditItem.Selected)
                {
                    if (filterId != "")
                    {
                        filterId += ", ";
                    }
                    filterId += $"'{listEditItem.Value.ToString()}'";
                }
            }
            movs = DbMethods.GetCommands(Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "", "", false, filterId, "");
            ASPxGridView1.DataSource = movs;
            ASPxGridView1.DataBind();

            // A null or empty result only raises an info alert, and the grid stays bound to that
            // result.
            if (movs == null || movs.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoData, "Info");
            }
        }
        catch (System.Exception ex)
        {
            // Failures are logged and swallowed, so the user sees no alert and the grid keeps
            // whatever was bound last.
            AppLog.Log.Error("Error doSomething in ReEmployeesListAllMovs: " + ex.Message, ex);
        }
    }

    protected void ASPxButtonDeleteSelected_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Deletion is matched against movs, so nothing happens until a search has filled it.
            if (movs == null) return;

            List<object> lstSelected = ASPxGridView1.GetSelectedFieldValues("idCommandsDevices");
            if (lstSelected.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseTheLineToDelete, "Warning");
                return;
            }

            foreach (object data in lstSelected)
            {
              DataRow[] row = movs.Select($"idCommandsDevices = '{data.ToString()}' ");
              // Only rows found in the current movs with done false are deleted; selected commands
              // that are already done are skipped silently.
              if (row != null && row.Length > 0 && !(Convert.ToBoolean(row[0]["done"])))
              {
                DbMethods.DeleteCommand(data.ToString(), 1, $"Registo eliminado pelo utilizador {Logic.EmployeeDetails.User.Username}", "");
              }
            }

            // Re-runs the last filters to show the table after deletion; unlike ButtonImport_Click
            // it skips the device and date checks.
            SearchData();
        }
        catch (Exception ex)
        {
          AppLog.Log.Error("", ex);
        }
    }

    private void SearchData()
    {
      if (movs != null) movs.Rows.Clear();  // Clear DataTable

      try
      {
        ArrayList headerOrg = new ArrayList();

        string filterId = "";

        ASPxListBox LB = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        foreach (ListEditItem listEditItem in LB.SelectedItems)
        {
          if (listEditItem.Selected)
          {
            if (filterId != "")
            {
              filterId += ", ";
            }
            filterId += $"'{listEditItem.Value.ToString()}'";
          }
        }
        movs = DbMethods.GetCommands(Convert.ToInt32(ASPxRadioButtonList.Value), ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1), "", "", false, filterId, "");
        ASPxGridView1.DataSource = movs;
        ASPxGridView1.DataBind();
      }
      catch (System.Exception ex)
      {
        AppLog.Log.Error("Error doSomething in ReEmployeesListAllMovs: " + ex.Message, ex);
      }
    }

    #endregion
}
