/*
 * Lists machines in a DevExpress grid and lets the user soft-delete, enable or disable them by
 * writing the Active flag through CrudService. LoadInitData fetches every machine into
 * sessionDataTableMachines, adds a display column for the active state and binds the grid.
 * Page_Load calls it on the first request and otherwise rebinds the grid from that stored table,
 * so callbacks work on the same rows. Each change handler reloads the table after a successful
 * update. The delete handler reports its outcome through the grid's JSProperties, while enable and
 * disable write a system audit entry instead.
 */
using System;
using System.Web;
using DevExpress.Web;
using DevExpress.XtraPrinting;
using track.application.Dtos;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources.Localization.Resx;
using static track.application.Logic.Shared;

public partial class TaskManagement_MachinesList : BasePageExtended
{
    /// <summary>
    /// Localized texts for the delete confirmation, reassigned by loadLanguageResources on every
    /// request because instance fields do not survive between requests.
    /// </summary>
    public string delete;
    public string yes;
    public string no;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A null TimeTrackLogic or licence gives a null module flag, which is passed as is to
            // ValidateUserAccess; when access is refused nothing else on the page runs.
            var hasLicence = TimeTrackLogic?.fLicence?.ModuleTaskManagement;
            if (!ValidateUserAccess(module: hasLicence)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Machines");
                LoadInitData();
            }
            else if (sessionDataTableMachines != null)
            {
                // On postbacks and callbacks the grid is rebound from the stored table rather than
                // the database, so paging, sorting and row commands see the rows loaded earlier;
                // if nothing was stored the grid stays unbound.
                ASPxGridView1.DataSource = sessionDataTableMachines;
                ASPxGridView1.DataBind();
            }

            // Set on every request; the URL ends with the query parameter name and its equals
            // sign, so client script can append a machine id to open that machine's details page.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "MachinesDetails.aspx?idMachines=";
        }
        catch (Exception ex)
        {
            // Exceptions are only logged, so the page still renders, possibly without grid data.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.TaskManagement, Resources.Machine);
        SetActiveMenuItems("ParentTaskManagement", "Machines");
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = Resources.Machines;
        ButtonNew.Text = Resources.New;
        delete = Resources.DeleteQuestion;
        yes = Resources.Confirm;
        no = Resources.Cancel;

    }

    /// <summary>
    /// Reloads from the database on each call and replaces the stored table; the returned table
    /// must not already contain an activeText column, or Columns.Add throws.
    /// </summary>
    private void LoadInitData()
    {
        sessionDataTableMachines = TimeTrackLogic.DbMethods.getAllMachines();

        sessionDataTableMachines.Columns.Add("activeText", typeof(string));

        for (int i = 0; i < sessionDataTableMachines.Rows.Count; i++)
        {
            // Compares the text form of active: a value of 1, as number or string, gives "Sim",
            // and anything else, including DBNull, which prints as an empty string, gives "Não";
            // these labels are fixed here, not taken from the localized resources.
            if (sessionDataTableMachines.Rows[i]["active"].ToString() == "1")
                sessionDataTableMachines.Rows[i]["activeText"] = "Sim";
            else
                sessionDataTableMachines.Rows[i]["activeText"] = "Não";
        }

        ASPxGridView1.DataSource = sessionDataTableMachines;
        ASPxGridView1.DataBind();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/TaskManagement/MachinesDetails.aspx");
    }


    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from removing the row itself; the handler instead sets the
        // machine inactive, so a delete is a soft delete that ImageButtonEnable_Command can
        // reverse.
        e.Cancel = true;
        string idMachines = e.Keys["idMachines"].ToString();
        try
        {
            MachineDto itemMachines = TimeTrackLogic.Logic.CrudService.Get<MachineDto>(Guid.Parse(idMachines));

            // result stays -1 when no machine matches the key, which selects the error alert
            // below.
            int result = -1;

            if (itemMachines != null)
            {
                itemMachines.Active = 0;
                TimeTrackLogic.Logic.CrudService.Update(itemMachines);
                result = 1;
            }

            if (result >= 0)
            {
                // The cp-prefixed JSProperties go back to the browser with the callback for client
                // script to show an alert; LoadInitData then refreshes the stored table so the
                // grid shows the updated state.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.MachineDeletedSuccessfully;

                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            // A key that is not a valid Guid makes Guid.Parse throw, which ends in the same error
            // alert as a missing machine.
            AppLog.Log.Error("Error delete machine: " + idMachines, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.ErrorDeleting;
        }
    }

    protected void ImageButtonEnable_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // CommandArgument is expected as id;name, where the first part must parse as a Guid and
        // the second is the machine name used in the audit text and the error log.
        string[] splitCard = e.CommandArgument.ToString().Split(';');

        string idMachines = splitCard[0];
        string nameMachine = splitCard[1];
        try
        {
            MachineDto itemMachine = TimeTrackLogic.Logic.CrudService.Get<MachineDto>(Guid.Parse(idMachines));

            int result = -1;

            if (itemMachine != null)
            {
                // Same lookup and update as RowDeleting but with Active set to 1, and on success
                // it writes an audit entry instead of a client alert.
                itemMachine.Active = 1;
                TimeTrackLogic.Logic.CrudService.Update(itemMachine);
                result = 1;
            }

            if (result >= 0)
            {
                LoadInitData();
                // Builds one audit description per language, each made of that language's Machine
                // and ActiveF resource strings around the machine name, and records them as an
                // update by the current user from the Portal.
                string tmpDesc_PT = string.Format(Rm_GetString("Machine", "PT") + " {0} {1}", splitCard[1], Rm_GetString("ActiveF", "PT"));
                string tmpDesc_EN = string.Format(Rm_GetString("Machine", "EN") + " {0} {1}", splitCard[1], Rm_GetString("ActiveF", "EN"));
                string tmpDesc_FR = string.Format(Rm_GetString("Machine", "FR") + " {0} {1}", splitCard[1], Rm_GetString("ActiveF", "FR"));
                string tmpDesc_ES = string.Format(Rm_GetString("Machine", "ES") + " {0} {1}", splitCard[1], Rm_GetString("ActiveF", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, tmpDesc_PT, tmpDesc_EN, tmpDesc_FR, tmpDesc_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                AppLog.Log.Error("Error enable Machine " + result.ToString(), null);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error enable Machine: " + nameMachine, ex);

        }
    }

    protected void ImageButtonDisable_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        string[] splitCard = e.CommandArgument.ToString().Split(';');

        string idMachines = splitCard[0];
        string nameMachine = splitCard[1];
        try
        {
            MachineDto itemMachine = TimeTrackLogic.Logic.CrudService.Get<MachineDto>(Guid.Parse(idMachines));

            int result = -1;

            if (itemMachine != null)
            {
                // Mirrors ImageButtonEnable_Command with Active set to 0 and DisableF in the audit
                // text.
                itemMachine.Active = 0;
                TimeTrackLogic.Logic.CrudService.Update(itemMachine);
                result = 1;
            }

            if (result >= 0)
            {
                LoadInitData();
                string tmpDesc_PT = string.Format(Rm_GetString("Machine", "PT") + " {0} {1}", splitCard[1], Rm_GetString("DisableF", "PT"));
                string tmpDesc_EN = string.Format(Rm_GetString("Machine", "EN") + " {0} {1}", splitCard[1], Rm_GetString("DisableF", "EN"));
                string tmpDesc_FR = string.Format(Rm_GetString("Machine", "FR") + " {0} {1}", splitCard[1], Rm_GetString("DisableF", "FR"));
                string tmpDesc_ES = string.Format(Rm_GetString("Machine", "ES") + " {0} {1}", splitCard[1], Rm_GetString("DisableF", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, tmpDesc_PT, tmpDesc_EN, tmpDesc_FR, tmpDesc_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                AppLog.Log.Error("Error disable Machine " + result.ToString(), null);
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error disable Machine: " + nameMachine, ex);

        }
    }
}
