/*
 * Lists skills in an editable grid and keeps two stores in step: each insert, update and delete is
 * sent to Logic.CrudService and then applied to the cached list Logic.AuxiliarTables.Skills, which
 * the grid binds to. Every grid data event cancels the grid's own operation and rebinds from that
 * list. The bulk delete button is hidden when the user lacks the delete function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.infrastructure.logging;
using System.Web.UI;
using track.resources.Resources.Localization;
using track.domain;
using track.domain.Entities;



public partial class AuxiliaryTables_Skills : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any failure in the access check or binding is logged and not rethrown.
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkills))
                return;
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Competencies", "");

                loadLanguageResources();
                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsDelete))
                    ASPxButtonDelete.Visible = false;
            }
            // Rebinds on every request, callbacks included, so grid commands see the current
            // cached list.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Competencies);
        SetActiveMenuItems("ParentAuxiliaryTables", "Competencies");
        PageHeaderLabel.Text = Resx.Competencies;
        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsUpdate, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsDelete, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesSkillsCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = Logic.AuxiliarTables.Skills;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Only Name is taken; RowValidating ensures it is filled.
        var dto = new SkillDto
        {
            Name = e.NewValues["Name"].ToString()
        };
        Logic.CrudService.Add(dto);
        // Appending to the cached list makes the new skill show on rebind without a reload.
        Logic.AuxiliarTables.Skills.Add(dto);
        // Cancel stops the grid's own insert, and CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var idToDelete = (Guid)e.Keys["IdSkill"];

        // The skill is removed from the list only when it is found there and the service delete
        // succeeds.
        var dto = Logic.AuxiliarTables.Skills.FirstOrDefault(x => x.IdSkill == idToDelete);
        if (dto != null)
        {
            if (Logic.CrudService.Delete<SkillDto>(idToDelete))
                Logic.AuxiliarTables.Skills.Remove(dto);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var idToUpdate = (Guid)e.Keys["IdSkill"];

        var dto = Logic.AuxiliarTables.Skills.FirstOrDefault(x => x.IdSkill == idToUpdate);

        if (dto != null)
        {
            // Edits the cached DTO in place, so the rebind shows the new name.
            dto.Name = e.NewValues["Name"].ToString();

            Logic.CrudService.Update(dto);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new string[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedIds = ASPxGridView1.GetSelectedFieldValues("IdSkill");
            if (selectedIds.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Turns false only when the service refuses a delete. Ids missing from the list are
            // skipped, and with any failure no success message appears.
            var allDeleted = true;

            // Selected key values arrive as objects and are parsed to Guid via their string form.
            foreach (var idToDelete in selectedIds.Select(x => Guid.Parse(x.ToString())))
            {
                var dtoToDelete = Logic.AuxiliarTables.Skills.FirstOrDefault(x => x.IdSkill == idToDelete);
                if (dtoToDelete != null)
                {
                    if (Logic.CrudService.Delete<SkillDto>(idToDelete))
                        Logic.AuxiliarTables.Skills.Remove(dtoToDelete);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Competencies), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

}
