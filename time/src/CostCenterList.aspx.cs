/*
 * Lists cost centers in a grid and handles editing and deleting them in the grid, leaving out the
 * entry whose id equals AppIdentifiers.idCostCenter. Two in-memory lists are kept in step:
 * Logic.EmployeeDetails.CostCenterList feeds the grid, and Logic.AuxiliarTables.CostCenters holds
 * the objects that are edited in place. Page_Load checks access, applies localized texts and grid
 * permissions, records a view audit on first load only, and rebinds the grid on every request.
 * Each grid handler cancels the grid's own data operation, saves through Logic.CrudService,
 * changes the cached lists only when the service returns true, and passes the result to client
 * script in cpAlertIcon and cpAlertMessage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public class AuxiliaryTables_CostCenterList : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ButtonNew;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.GridViewCommandColumnCustomButton seeButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton gridEditButton;
    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When access is refused the method returns here, so no texts are loaded and the grid
            // is never bound for this request.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenter))
            {
                return;
            }

            // Unlike the other auxiliary pages, texts and grid permissions are applied on every
            // request, including callbacks and postbacks, not only on first load.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CostCenters", "");
                // This check runs only on the first request, when the page is neither a callback
                // nor a postback.
                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate))
                {
                    ButtonNew.Visible = false;
                }
            }

            // The grid is rebound on every request because ASPxGridView needs its data source on
            // callbacks to handle paging, sorting and edit events.
            BindGridView();

            // The URL stops at the idCostCenter= key, so the client side must append the row's id
            // before it navigates.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "CostCenterDetails.aspx?idCostCenter=";
        }
        catch (Exception ex)
        {
            // Any exception, including one from the access check or from binding, is only logged,
            // and the user sees no message.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.CostCenter);
        SetActiveMenuItems("ParentAuxiliaryTables", "CostCenter");
        PageHeaderLabel.Text = Resx.CostCenter;
        ButtonNew.Text = Resx.New;

        ConfigureGridResources(ASPxGridView1,
                AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterUpdate,
                AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterDelete,
                AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCostCenterCreate);
    }

    private void BindGridView()
    {
        // Filtering out AppIdentifiers.idCostCenter means that entry never becomes a row and
        // cannot be edited or deleted here. ToList builds a new list, so later removals from
        // CostCenterList do not change what is already bound.
        ASPxGridView1.DataSource = Logic.EmployeeDetails.CostCenterList.Where(x => x.IdCostCenter != AppIdentifiers.idCostCenter).ToList();

        ASPxGridView1.DataBind();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // No idCostCenter parameter is passed, unlike the edit URL set in Page_Load.
        Page.Response.Redirect("~/AuxiliaryTables/CostCenterDetails.aspx");
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancel is set first so the grid never deletes through its own data source. The removal
        // is done by hand below.
        e.Cancel = true;

        // The key name must match the grid's key field, and the cast throws if the key is not a
        // Guid.
        var idCostCenter = (Guid)e.Keys["IdCostCenter"];

        // Buscar o CostCenter
        var costCenterToDelete = Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == idCostCenter);

        // If the id is not in CostCenterList, nothing is deleted, no alert is set and the grid is
        // not rebound.
        if (costCenterToDelete != null)
        {
            // Verificar se for bem-sucedido
            if (Logic.CrudService.Delete<CostCenterDto>(costCenterToDelete.IdCostCenter))
            {
                Logic.EmployeeDetails.CostCenterList.Remove(costCenterToDelete);

                // The entry is also removed from AuxiliarTables.CostCenters, which RowUpdating
                // searches, so that list stays in step with the grid's source.
                var costCenterToDeleteAuxiliar = Logic.AuxiliarTables.CostCenters.FirstOrDefault(x => x.IdCostCenter == idCostCenter);

                if (costCenterToDeleteAuxiliar != null)
                {
                    Logic.AuxiliarTables.CostCenters.Remove(costCenterToDeleteAuxiliar);
                }

                // The icon code "s" here and "e" below go to client script together with the
                // message text.
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.CostCentersSuccessfullyChanged;
                BindGridView();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                // The grid is not rebound on failure, so the row stays on screen.
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.TheCostCenter + " " + costCenterToDelete.Name + " " + Resx.NotBeenDeleted;
            }   
        }
    }

    /// <summary>
    /// The cached object in AuxiliarTables.CostCenters is edited in place and then saved. Only on
    /// success are the new values copied to the matching entry in EmployeeDetails.CostCenterList,
    /// which is what the grid shows.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var idCostCenter = (Guid)e.Keys["IdCostCenter"];

        var costCenter = AuxiliarTables.CostCenters.FirstOrDefault(x => 
            x.IdCostCenter == idCostCenter);

        if (costCenter != null)
        {
            // The old values are kept so the shared cached object can be restored if Update
            // returns false.
            var previousName = costCenter.Name;
            var previousDescription = costCenter.Description;
            // Name is required by RowValidating, so ToString is called on it directly. Description
            // may be null. For example, a cleared description arrives as null and is stored as "".
            costCenter.Name = e.NewValues["Name"].ToString();
            costCenter.Description = e.NewValues["Description"]?.ToString() ?? string.Empty;
            if (Logic.CrudService.Update(costCenter))
            {
                var costCenterForUpdate = Logic.EmployeeDetails.CostCenterList.FirstOrDefault(x => x.IdCostCenter == idCostCenter);

                if (costCenterForUpdate != null)
                {
                    costCenterForUpdate.Name = costCenter.Name;
                    costCenterForUpdate.Description = costCenter.Description;
                }
            }
            else
            {
                // On failure the cached entry keeps its previous values and an error is shown.
                costCenter.Name = previousName;
                costCenter.Description = previousDescription;
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorChangingCostCenter;
            }
        }

        // The grid's own update is cancelled and the edit form is closed whatever the outcome,
        // including when the id is not found.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Only Name is required, and Description may be left empty.
        ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new[] { "Name" });
    }
}
