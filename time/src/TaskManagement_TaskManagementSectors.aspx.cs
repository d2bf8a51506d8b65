/*
 * Shows the task state per sector for the nodes chosen in SelectionTree and lets the user mark a
 * row as done. Page_Load checks access, localizes the page and sets EditTask on every request; the
 * first request clears dtTaskManagementSectors, and later requests rebind the grid from it. The
 * Consult button runs refreshData, which turns the tree selection into a quoted, comma-separated
 * id list, runs GetTaskManagementSectorsDetails and keeps the result in dtTaskManagementSectors.
 * RowUpdating saves the done flag and then calls refreshData again.
 */
using DevExpress.Web;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources;
using Resources = track.resources.Resources;

public partial class TaskManagement_TaskManagementSectors : BasePageExtended
{
    /// <summary>
    /// Starts with a fixed text and is replaced by the localized Movements text each time
    /// loadLanguageResources runs.
    /// </summary>
    protected string textMoviments = "Movimentos";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdate, this.TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        // Here localization runs on every request, not only the first.
        loadLanguageResources();

        // This makes section records editable
        EditTask = true;

        // On first load clear data, on postback rebind it
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Estado das tarefas por setores", "");
            // Clearing on the first request means the postback branch binds only after Consult has
            // run a query.
            dtTaskManagementSectors = null;
        }
        else
        {
            if (dtTaskManagementSectors != null)
            {
                ASPxGridView1.DataSource = dtTaskManagementSectors;
                ASPxGridView1.DataBind();
            }
        }
    }

    /// <summary>
    /// Metodo que Carrega o idioma nos recursos e nos campos que estão na pagina
    /// </summary>
    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, "Estado das tarefas por setores");
        this.SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsState");

        // Config Grids
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Estado das tarefas por setores";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        textMoviments = Resources.Localization.Resx.Movements;
    }

    protected void ButtonConsult_Click(object sender, EventArgs e)
    {
        refreshData();
    }

    /// <summary>
    /// Metedo que carrega os dados
    /// </summary>
    public void refreshData()
    {
        try
        {
            // Resets the stored movement id before each query.
            idTaskManagementEmployeesOrMachinesMovements = "";

            // Each selected node adds its id in single quotes; nodes with ids 1 and 2 give "'1',
            // '2'". With no node selected the empty string is passed on unchanged.
            System.Collections.IList nIds = SelectionTree.TreeDeps.GetSelectedNodes();
            //parametros de pesquisa
            String parsNode = "";
            foreach (DevExpress.Web.ASPxTreeList.TreeListNode node in nIds)
            {
                if (parsNode != "")
                    parsNode += ", ";
                TreeDto idNode = (TreeDto)node.DataItem;
                parsNode += string.Format("'{0}'", idNode.Id.ToString());
            }

            dtTaskManagementSectors = TimeTrackLogic.DbMethods.GetTaskManagementSectorsDetails(parsNode);

            ASPxGridView1.DataSource = dtTaskManagementSectors;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error loadData TaskManagementSectors: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Metodo chamado quando se clica no butao para editar um panel
    /// idTaskManagementEmployeesOrMachinesMovements - e o id dos movimentos
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ImageButtonEditPanel_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // The id is stored before the startup script is registered, so it is set when
            // showPanel runs on the client.
            idTaskManagementEmployeesOrMachinesMovements = e.CommandArgument.ToString();
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The edit is closed and the grid's own update cancelled first; refreshData at the end
        // rebinds with the saved values.
        ASPxGridView1.CancelEdit();
        e.Cancel = true;

        // Only the first key value is used, parsed as a Guid.
        Guid id = Guid.Parse(e.Keys[0].ToString());
        TaskManagementSectorDto taskSector = TimeTrackLogic.Logic.CrudService.Get<TaskManagementSectorDto>(id);

        if (taskSector != null)
        {
            // Convert.ToBoolean gives false for a null value. IsAvailable is always set to the
            // opposite of Done.
            taskSector.Done = Convert.ToBoolean(e.NewValues["done"]);
            taskSector.IsAvailable = !taskSector.Done;

            TimeTrackLogic.Logic.CrudService.Update(taskSector);
        }

        refreshData();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {

    }
}
