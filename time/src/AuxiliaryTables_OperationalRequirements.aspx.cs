/*
 * Code-behind for a page that maintains operational requirements in a DevExpress grid bound to
 * AuxiliarTables.OperationalRequirements. Page_Load checks access by function id. On the first
 * load only, it records the view audit, sets labels and grid permissions, and hides the delete
 * button when the delete function is missing. The grid's insert, update and delete events each
 * call CrudService, mirror the result in the collection, cancel the grid's own operation and
 * rebind. A separate button deletes every selected row by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using DevExpress.Web;
using DevExpress.Web.Data;

public partial class AuxiliaryTables_OperationalRequirements : BasePageExtended
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected global::GenericExport btnExport;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDelete;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without access the method returns at once, so the grid is not even bound.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirements))
            {
                return;
            }
            if (!IsCallback && !IsPostBack)
            {
                // The audit key here is OperationalSkills, matching the Resx text and menu item
                // rather than the class name.
                AddViewPageAudit("OperationalSkills", string.Empty);
                loadLanguageResources();
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsDelete))
                {
                    ASPxButtonDelete.Visible=false;
                }
            }
            // The grid is bound on every request, including callbacks, because the grid events
            // below need rows to work on.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.OperationalSkills);
        SetActiveMenuItems("ParentAuxiliaryTables", "OperationalSkills");
        PageHeaderLabel.Text = Resx.OperationalSkills;
		// The grid is configured with the update, delete and create function ids.
		ConfigureGridResources(
			ASPxGridView1
            , AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsUpdate
			, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsDelete
			, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesOperationalRequirementsCreate
		);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.OperationalRequirements;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var operationalRequirementDto = new OperationalRequirementDto
        {
            Name = e.NewValues["Name"].ToString(),
        };
        // The insert is sent to CrudService before the DTO is added to the collection. If Name is
        // missing, ToString throws before either happens.
        CrudService.Add(operationalRequirementDto);
        AuxiliarTables.OperationalRequirements.Add(operationalRequirementDto);
        // Cancelling tells the grid not to run its own insert, since the collection was already
        // updated by hand.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key arrives boxed and must be a Guid for this unboxing cast.
        var id = (Guid)e.Keys["IdOperationalRequirements"];
        var operationalRequirementDto = TimeTrackLogic.Logic.AuxiliarTables.OperationalRequirements.FirstOrDefault(x => x.IdOperationalRequirements == id);
        if (operationalRequirementDto != null)
        {
            // The collection is changed only when CrudService.Delete reports success. Either way
            // the grid rebinds.
            if (CrudService.Delete<OperationalRequirementDto>(id))
                AuxiliarTables.OperationalRequirements.Remove(operationalRequirementDto);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdOperationalRequirements"];
        var operationalRequirementDto = TimeTrackLogic.Logic.AuxiliarTables.OperationalRequirements.FirstOrDefault(x => x.IdOperationalRequirements == id);
        if (operationalRequirementDto != null)
        {
            // The stored DTO is changed directly, so the in-memory name changes before
            // CrudService.Update is called.
            operationalRequirementDto.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(operationalRequirementDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Name is the only required field, and the message passed is a fixed literal.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] 
        { 
            "Name"
        }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var fieldValues = ASPxGridView1.GetSelectedFieldValues("IdOperationalRequirements");

            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // Example: with ids A, B and C selected and only B's delete returning false, A and C
            // are removed, allDeleted is false, no alert is shown, and the rebind still runs.
            var allDeleted = true;

            foreach (var keyValue in fieldValues)
            {
                // Keys are parsed from their string form. A parse failure ends the whole loop in
                // the catch, and rows already removed stay removed.
                var id = Guid.Parse(keyValue.ToString());
                var typeTransaction = TimeTrackLogic.Logic.AuxiliarTables.OperationalRequirements
                                                    .FirstOrDefault(x => x.IdOperationalRequirements == id);
                if (typeTransaction != null)
                {
                    if (CrudService.Delete<OperationalRequirementDto>(id))
                        AuxiliarTables.OperationalRequirements.Remove(typeTransaction);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.OperationalRequirement), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }
}
