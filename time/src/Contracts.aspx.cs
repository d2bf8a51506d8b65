/*
 * Lets the user list, add, rename and delete contracts in a grid bound to the cached list
 * TimeTrackLogic.Logic.AuxiliarTables.Contracts. Page_Load checks access and rebinds on every
 * request, but runs the audit, the texts and the delete-button visibility only on the first one.
 * Each row event writes through CrudService, mirrors the change in the cached list and cancels the
 * grid's own update. The delete button removes all selected rows in one postback.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Configuration.Provider;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.domain.Entities;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AuxiliaryTables_Contracts : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Returning here skips the bind, so a user without access gets no rows.
            if (!ValidateUserAccess
                (AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContracts))
            {
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Contracts", "");
                loadLanguageResources();
                // Without the delete function the bulk delete button is hidden; this is set only
                // on the first request.
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            //Preenche Grid
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AuxiliaryTables, Resources.Localization.Resx.Contracts);
        SetActiveMenuItems("ParentAuxiliaryTables", "Contracts");

        //Label
        PageHeaderLabel.Text = Resources.Localization.Resx.Contracts;

        ////Tooltips
        ConfigureGridResources(ASPxGridView1,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsUpdate,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsDelete,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesContractsCreate);
    }

    /// <summary>
    /// Called on every request because a DataSource assigned in code is not kept between requests
    /// and the grid needs it for callbacks.
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Contracts;
        ASPxGridView1.DataBind();
    }

    //Insert
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Only Name is set. RowValidating requires it, so ToString is not reached with a null
        // value.
        ContractDto contractDto = new ContractDto
        {
            Name = e.NewValues["Name"].ToString()
        };

        TimeTrackLogic.Logic.CrudService.Add(contractDto);
        // Appending to the cached list makes the new contract appear on the rebind without
        // reloading from the service.
        TimeTrackLogic.Logic.AuxiliarTables.Contracts.Add(contractDto);
        // e.Cancel stops the grid from inserting into its data source itself, and CancelEdit
        // closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    //Delete
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdContract"];

        ContractDto contractDto = TimeTrackLogic.Logic.AuxiliarTables.Contracts.FirstOrDefault(x => x.IdContract == id);

        if (contractDto != null)
        {

            // The cached entry is removed only after the service confirms the delete, so when the
            // delete fails the list still matches the stored data.
            if (TimeTrackLogic.Logic.CrudService.Delete<ContractDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.Contracts.Remove(contractDto);
        }


        ////Cancelar o evento de delete
        e.Cancel = true;
        BindGridView();
    }

    //Update
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdContract"];
        // This is the cached object, so changing Name updates the list before the service is told.
        ContractDto contractDto = TimeTrackLogic.Logic.AuxiliarTables.Contracts.FirstOrDefault(x => x.IdContract == id);
        if (contractDto != null)
        {
            contractDto.Name = e.NewValues["Name"].ToString();


            TimeTrackLogic.Logic.CrudService.Update(contractDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e,
            new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Obtém os IDs selecionados
            var selectedIDSList = ASPxGridView1.GetSelectedFieldValues("IdContract");

            if (selectedIDSList.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Only a contract that is found in the cache and fails to delete clears this flag. The
            // success alert is then not shown, though the other selected contracts are still
            // deleted and the grid is rebound.
            var allDeleted = true;

            // Itera pela lista de IDs selecionados
            foreach (var id in selectedIDSList)
            {
                Guid idToDelete = Guid.Parse(id.ToString());
               ContractDto contractDto = TimeTrackLogic.Logic.AuxiliarTables.Contracts.FirstOrDefault(x => x.IdContract == idToDelete);

                if (contractDto != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<ContractDto>(idToDelete))
                        TimeTrackLogic.Logic.AuxiliarTables.Contracts.Remove(contractDto);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.Contracts), "Success");
            BindGridView();

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeWorkCity! ", ex);
        }
    }
}
