/*
 * Lists task management units and lets users add, rename and delete them, keeping the cached
 * AuxiliarTables.TaskManagementUnits list in step with CrudService. BindGridView binds that list
 * on every request. The insert, update and delete handlers cancel the grid's own data operation,
 * apply the change through CrudService and the cached list, then rebind.
 */
using System;
using System.Linq;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain.Entities;
using DevExpress.Web.Data;
using DevExpress.Web;

public partial class TaskManagement_TaskManagementUnitsList : BasePageExtended
{
    #region Eventos da página

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Verificamos o acesso a esta página
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalTaskManagementUnits, TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;

            // Audit and localization run only on the first request, while the grid is bound on
            // every request below so that callbacks find their rows.
            if (!IsCallback && !IsPostBack)
            {
                // Escrevemos os dados de auditoria nas trilhas
                AddViewPageAudit("Units", "");

                loadLanguageResources();
            }

            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        // Actualizamos os Breadcrumbs
        UpdateBreadcrumbText(Resx.TaskManagement, Resx.Units);

        // Definimos a página activa no Menu
        SetActiveMenuItems("ParentTaskManagement", "Units");

        PageHeaderLabel.Text = Resx.Units;
        ConfigureGridResources(ASPxGridView1);
    }

    void BindGridView()
    {
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits;
        ASPxGridView1.DataBind();
    }

    #endregion Eventos da página

    #region Eventos da Tabela

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        TaskManagementUnitDto mod = new TaskManagementUnitDto()
        {
            Name = e.NewValues["Name"].ToString(),
        };

        // The new unit is saved and also appended to the cached list, so the grid shows it without
        // the list being reloaded.
        TimeTrackLogic.Logic.CrudService.Add(mod);
        TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Add(mod);

        // Cancelling stops the grid from running its own insert against the list, and CancelEdit
        // closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["IdTaskManagementUnits"];

        var mod = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.FirstOrDefault(x => x.IdTaskManagementUnits == id);
        if (mod != null)
        {
            // The cached entry is removed only when the delete call returns true; an id missing
            // from the cached list is not deleted at all.
            if (TimeTrackLogic.Logic.CrudService.Delete<TaskManagementUnitDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Remove(mod);
        }

        e.Cancel = true;

        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdTaskManagementUnits"];

        // The cached object is renamed in place and then saved, so the grid shows the new name
        // after rebinding.
        var mod = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.FirstOrDefault(x => x.IdTaskManagementUnits == id);
        if (mod != null)
        {
            mod.Name = e.NewValues["Name"].ToString();

            TimeTrackLogic.Logic.CrudService.Update(mod);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Rejects a row whose Name is missing, with a fixed Portuguese message.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Indicar qual linha(s) foram selecionadas
            System.Collections.Generic.List<object> fieldValues = ASPxGridView1.GetSelectedFieldValues("IdTaskManagementUnits");

            // Verificar se não foi selecionado nenhum registo
            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            // Set to false when any delete call returns false; ids not found in the cached list
            // are skipped without changing it. The success message appears only when no delete
            // failed.
            var allDeleted = true;

            foreach (object value in fieldValues)
            {
                var idToDelete = Guid.Parse(value.ToString());

                var mod = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.FirstOrDefault(x => x.IdTaskManagementUnits == idToDelete);
                if (mod != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<TaskManagementUnitDto>(idToDelete))
                        TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits.Remove(mod);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Units), "Success", "");
            // The grid is rebound whether or not every delete succeeded.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    #endregion Eventos da Tabela
}
