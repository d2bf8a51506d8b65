/*
 * Lists task movements of employees or machines for the chosen sectors, task tree nodes and date
 * range, with approve and reject actions per row. On the first request Page_Load clears
 * dtTaskManagementSectorsMovements and LoadInitialData fills the sector list with the sectors the
 * user may see. It selects them all, sets both dates to today and hides the New button when the
 * user lacks the add-movement function. Later requests rebind the grid from
 * dtTaskManagementSectorsMovements. refreshData builds quoted id lists from the sector and tree
 * selections, runs the query for the date range and stores the result. HtmlRowCreated shows each
 * row's approval state, and the approve and reject handlers update a movement and then call
 * refreshData.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources;
using Resources = track.resources.Resources;
using track.domain.Constants;

public partial class TaskManagement_TaskManagementSectorsMovements : BasePageExtended
{
    protected string textMoviments = "Movimentos";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdate, this.TimeTrackLogic?.fLicence?.ModuleTaskManagement))
            return;

        // Localization runs on every request, before the first-load branch.
        loadLanguageResources();

        // This makes section records editable
        EditTask = true;

        // On first load initialize data, on postback rebind it
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Movimentos de tarefas por setores", "");
            dtTaskManagementSectorsMovements = null;
            // LoadInitialData runs before the permission check, so the sector list and dates are
            // set even when the New button is hidden.
            LoadInitialData();

            // Check user permissions here so we can use it on the grids and buttons
            if (!TimeTrackLogic.Logic.FunctionExists(track.domain.AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdateAddMoviment))
            {
                ASPxButtonNew.Visible = false;
                // This return ends Page_Load; nothing else runs after it on this branch.
                return;
            }
        }
        else
        {
            // Only a query already run by refreshData is rebound; before the first Consult the
            // grid stays unbound on postbacks.
            if (dtTaskManagementSectorsMovements != null)
            {
                ASPxGridView1.DataSource = dtTaskManagementSectorsMovements;
                ASPxGridView1.DataBind();
            }
        }
    }

    /// <summary>
    /// Metodo que Carrega o idioma nos recursos e nos campos que estão na pagina
    /// </summary>
    private void loadLanguageResources()
    {
        this.UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, "Movimentos de tarefas por setores");
        this.SetActiveMenuItems("ParentTaskManagement", "TaskManagementSectorsMovements");

        // Config Grids
        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = "Movimentos de tarefas por setores";
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxButtonNew.Text = Resources.Localization.Resx.New;
        textMoviments = Resources.Localization.Resx.Movements;
    }

    /// <summary>
    /// Metodo para carregar os dados iniciais da pagina
    /// </summary>
    private void LoadInitialData()
    {
        // A user with AllSectorsAvailable gets every sector, GetSectors being called with an empty
        // argument; other users get only the sectors tied to their IdUsers.
        if (TimeTrackLogic.Logic.EmployeeDetails.User.AllSectorsAvailable)
        {
            _dtSectors = TimeTrackLogic.DbMethods.GetSectors("");
        }
        else
        {
            _dtSectors = TimeTrackLogic.DbMethods.GetUsersSectors(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
        }

        // The list box sits inside the drop-down's template and is found by its id; if it is
        // missing, the Clear call below throws.
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        listBox.Items.Clear();
        listBox.DataSource = _dtSectors;
        listBox.ValueField = "idSectors";
        listBox.TextField = "name";
        listBox.DataBind();

        // Selecting all means the first Consult covers every listed sector.
        listBox.SelectAll();

        ASPxDateEditStartDate.Date = DateTime.Now;
        // Both dates start at the current day; refreshData widens the end date to cover the whole
        // day.
        ASPxDateEditEndDate.Date = DateTime.Now;

        string edit = "";
        // The drop-down text joins sector names with ";"; rows A, one with AppConstants.EMPTY_ID,
        // and B give "A;B". That row stays in the list box and is still selected.
        for (int i = 0; i < _dtSectors.Rows.Count; i++)
        {
            if (_dtSectors.Rows[i]["idSectors"].ToString() != AppConstants.EMPTY_ID)
                edit += edit == "" ? _dtSectors.Rows[i]["name"].ToString() : ";" + _dtSectors.Rows[i]["name"].ToString();
        }
        ASPxDropDownEdit1.Text = edit;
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
            idTaskManagementEmployeesOrMachinesMovements = "";
            // The time of day is dropped from the start date. The end date becomes the last second
            // of its day, so the same day in both fields covers 00:00:00 to 23:59:59 of that day.
            DateTime _startDate = ASPxDateEditStartDate.Date.Date;
            DateTime _endDate = ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1);

            String parsSector = "";

            ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // At least one sector is required; the alert and return leave the grid and the stored
            // table as they were.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.PleaseSelectASector, "Warning");
                return;
            }

            foreach (DevExpress.Web.ListEditItem item in listBox.SelectedItems)
            {
                // Produces the same quoted, comma-separated form as the node list; selected values
                // 1 and 2 give "'1', '2'".
                parsSector += parsSector == "" ? string.Format("'{0}'", item.Value.ToString()) : string.Format(", '{0}'", item.Value.ToString());
            }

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

            // The stored table is what Page_Load rebinds from on later requests.
            dtTaskManagementSectorsMovements = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovementsBySectorsAndTask(parsSector, parsNode, _startDate, _endDate, false);

            ASPxGridView1.DataSource = dtTaskManagementSectorsMovements;
            ASPxGridView1.DataBind();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error loadData TaskManagementSectorsMovements: " + ex.Message, ex);
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Header and other non-data rows, negative indexes and a session that isn't ready are
        // skipped.
        if (e.RowType != GridViewRowType.Data || !this.IsSessionReady() || e.VisibleIndex < 0)
            return;

        var grid = sender as ASPxGridView;
        if (grid == null) return;

        Image notApproved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotApproved");
        Image approved = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageApproved");

        ImageButton btnApprove = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ButtonAprovar");
        ImageButton btnReject = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["alterarEstado"], "ButtonRecusar");

        // If any of the four template controls is missing, the row is left as rendered.
        if (notApproved == null || approved == null || btnApprove == null || btnReject == null)
            return;

        // An approved row keeps the approved image and the reject button; any other row keeps the
        // not-approved image and the approve button. Each row shows one state image and the button
        // that changes it.
        if (Convert.ToBoolean(e.GetValue("approved")))
        {
            notApproved.Visible = false;
            btnApprove.Visible = false;
        }
        else
        {
            approved.Visible = false;
            btnReject.Visible = false;
        }
    }

    protected void ASPxButtonNew_Click(object sender, EventArgs e)
    {
        try
        {
            // Nothing is saved here; the button only registers a script that calls showPanelNew on
            // the client.
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", true);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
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
            idTaskManagementEmployeesOrMachinesMovements = e.CommandArgument.ToString();
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Metodo para o operador aprovar os movimentos dos seus funcionarios
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
    {
        // The command argument must be the movement's Guid; Guid.Parse throws on any other text,
        // and this handler does not catch it.
        TaskManagementEmployeeOrMachineMovementDto approveMovement = TimeTrackLogic.Logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(e.CommandArgument.ToString()));
        if (approveMovement != null)
        {
            approveMovement.Approved = true;
            TimeTrackLogic.Logic.CrudService.Update(approveMovement);
        }

        // Reloading rebuilds the rows, so HtmlRowCreated shows the new approval state.
        refreshData();
    }

    /// <summary>
    /// Metodo para o operador recusar os movimentos dos seus funcionarios
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
    {
        TaskManagementEmployeeOrMachineMovementDto rejMovement = TimeTrackLogic.Logic.CrudService.Get<TaskManagementEmployeeOrMachineMovementDto>(Guid.Parse(e.CommandArgument.ToString()));
        if (rejMovement != null)
        {
            // Rejecting only sets Approved to false on the same record; the movement is kept.
            rejMovement.Approved = false;
            TimeTrackLogic.Logic.CrudService.Update(rejMovement);
        }

        refreshData();
    }
}
