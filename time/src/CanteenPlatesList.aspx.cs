/*
 * Shows canteen plates in a grid, filtered by the plate types checked in a tree, and handles
 * deleting them from the grid. The first request loads data through LoadInitData. Later postbacks
 * and callbacks rebind the grid from dtCanteenPlates, and the Consult button and a successful
 * delete reload it with the current tree selection. Delete results reach client script through the
 * grid's JSProperties.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using track.application;
using track.application.Dtos.Helpers;
using track.domain;

using track.infrastructure;
using track.infrastructure.logging;

using track.resources;
using track.domain.Entities;

public partial class CanteenPlatesList : BasePageExtended
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::DevExpress.Web.ASPxImage PageHeaderImage;

    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

    protected global::DevExpress.Web.ASPxButton ButtonNew;

    protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;

    protected global::DevExpress.Web.ASPxLabel ASPxLabel000;

    protected global::SelectionTree SelectionTree;

    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

    protected global::DevExpress.Web.GridViewCommandColumnCustomButton editButton;

    protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;

    protected GenericExport btnExport;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // License validation with module check
            if (!ValidateUserAccess(null, 
    TimeTrackLogic?.fLicence?.ModuleCanteen))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Pratos", "");
                LoadInitData();
            }

            // Postbacks and callbacks rebind from dtCanteenPlates instead of querying again, so
            // the grid keeps the rows of the last load. When it is null the grid is left unbound.
            if (IsCallback || IsPostBack)
            {
                if (dtCanteenPlates != null)
                {
                    ASPxGridView1.DataSource = dtCanteenPlates;
                    ASPxGridView1.DataBind();
                }
            }
            // Client script reads this prefix under cpEditRedirectUrl. It ends in "?id=" so that a
            // plate key can follow it.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "CanteenPlatesCreateEdit.aspx?id=";

        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Canteen, "Pratos");

        SetActiveMenuItems("ParentCanteen", "Plates");

        this.ConfigureGridResources(ASPxGridView1);

        this.PageHeaderLabel.Text = "Pratos";
        this.ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
    } 

    /// <summary>
    /// Method to load the initial data
    /// </summary>
    private void LoadInitData()
    {
        // Collects the checked types as a comma-separated list of quoted ids; for example, checked
        // types A and B give "'A', 'B'".
        string idCostCentersList = "";

        foreach (TreeListNode tln in SelectionTree.TreeDeps.GetSelectedNodes())
        {
            TreeDto selectedType = (TreeDto)tln.DataItem;

            // The main node stops the selection
            if (selectedType.Id == AppIdentifiers.idCanteenPlatesType)
                break;

            // Add plate type to string
            string quotedId = "'" + selectedType.Id.ToString() + "'";
            // The first id is added bare and later ones after ", ". Iteration stops at the root
            // plate type, so types after it in the selection are not added; if the root comes
            // first the list stays empty.
            idCostCentersList += (idCostCentersList == "") ? quotedId : ", " + quotedId;
        }

        // The loaded table is kept in dtCanteenPlates so that Page_Load can rebind it on later
        // requests.
        dtCanteenPlates = TimeTrackLogic.DbMethods.GetCanteenPlates("", idCostCentersList);
        ASPxGridView1.DataSource = dtCanteenPlates;
        ASPxGridView1.DataBind();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/Canteen/CanteenPlatesCreateEdit.aspx");
    }

    //Grid functions
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting the row by itself. Instead the row is removed
        // through DeleteCanteenPlates and the grid is reloaded.
        e.Cancel = true;
        string id = e.Keys["id"].ToString();

        try
        {
            if (TimeTrackLogic.DbMethods.DeleteCanteenPlates(id) >= 0)
            {
                // The icon code ("s" or "e") and the message go back to client script with the
                // callback.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = "Prato eliminado com sucesso!";

                // Reloading applies the current tree selection again, so the deleted plate
                // disappears from the grid.
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = "Erro ao eliminar prato!";
            }
        }
        catch (Exception ex)
        {
            // On an exception no alert properties are set, so the client receives no message.
            AppLog.Log.Error("Error delete cost center: "+ id, ex);
        }
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        LoadInitData();
    }

}
