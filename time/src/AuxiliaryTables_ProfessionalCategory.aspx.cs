/*
 * Runs the professional category lookup table as an editable DevExpress grid bound to the cached
 * CareerFunctions list. Page_Load checks access and sets labels and grid commands on every
 * request. On the first GET it also writes the view audit and may hide the bulk delete button,
 * then rebinds the grid on every request. The insert, update and delete handlers write through
 * CrudService, copy the change into the cached list, cancel the grid's own operation and rebind.
 * The bulk delete removes each selected id in turn and reports success unless a CrudService delete
 * returned false.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

public partial class AuxiliaryTables_ProfessionalCategory : BasePageExtended
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    protected global::DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected global::GenericExport Export1;
    protected global::DevExpress.Web.ASPxButton ASPxButtonDelete;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A user without the ProfessionalCategory function gets no labels, audit or binding.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategory))
            {
                return;
            }
            // Resources load on every request here, unlike the first-load-only pages, so labels
            // are set again on each callback.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ProfessionalCategory", string.Empty);
                // Without the delete function the bulk delete button is hidden.
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryDelete))
                {
                    ASPxButtonDelete.Visible=false;
                }
            }
            BindGridView();
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the page still renders if loading or binding
            // fails.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.ProfessionalCategory);
        SetActiveMenuItems("ParentAuxiliaryTables", "ProfessionalCategory");
        PageHeaderLabel.Text = Resx.ProfessionalCategory;
		// The update, delete and create function ids let ConfigureGridResources decide which grid
		// commands the current user sees.
		ConfigureGridResources(
			ASPxGridView1
            , AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryUpdate
			, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryDelete
			, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesProfessionalCategoryCreate
		);
    }

    private void BindGridView()
    {
        // The data source is CareerFunctions, so professional categories are the same entities as
        // career functions.
        ASPxGridView1.DataSource = AuxiliarTables.CareerFunctions;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Code is optional: a blank Code arrives as null and is saved as an empty string, so it is
        // never null.
        var careerFunctionDto = new CareerFunctionDto
        {
            Name = e.NewValues["Name"].ToString(),
            Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString(),
        };
        // Add runs before the cache insert, so a failed save throws before the cached list
        // changes.
        CrudService.Add(careerFunctionDto);
        AuxiliarTables.CareerFunctions.Add(careerFunctionDto);
        // Cancelling stops the grid from inserting into its data source itself, and CancelEdit
        // closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The cast needs the grid's key field to be IdCareerFunction holding a Guid.
        var id = (Guid)e.Keys["IdCareerFunction"];
        var careerFunctionDto = TimeTrackLogic.Logic.AuxiliarTables.CareerFunctions.FirstOrDefault(x => x.IdCareerFunction == id);
        // An id that is no longer cached is ignored with no error.
        if (careerFunctionDto != null)
        {
            // If Delete returns false the cached item stays, so the row is still shown after the
            // rebind.
            if (CrudService.Delete<CareerFunctionDto>(id))
                AuxiliarTables.CareerFunctions.Remove(careerFunctionDto);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdCareerFunction"];
        var careerFunctionDto = TimeTrackLogic.Logic.AuxiliarTables.CareerFunctions.FirstOrDefault(x => x.IdCareerFunction == id);
        if (careerFunctionDto != null)
        {
            // Name is non-null here because RowValidating rejects a missing Name first.
            careerFunctionDto.Name = e.NewValues["Name"].ToString();
            // As on insert, clearing Code stores "" rather than null.
            careerFunctionDto.Code = e.NewValues["Code"] == null ? string.Empty : e.NewValues["Code"].ToString();
            // The cached object is changed before Update, so the cache keeps the new values even
            // if Update throws.
            TimeTrackLogic.Logic.CrudService.Update(careerFunctionDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Only Name is required; Code has no validation here.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] 
        { 
            "Name"
        }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // The bulk delete uses the IdCareerFunction key, which has to match the grid's key
            // field.
            var fieldValues = ASPxGridView1.GetSelectedFieldValues("IdCareerFunction");

            // An empty selection warns the user and deletes nothing.
            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            var allDeleted = true;

            foreach (var keyValue in fieldValues)
            {
                // Selected values come back as objects, so each is parsed from its string form
                // into a Guid.
                var id = Guid.Parse(keyValue.ToString());
                var typeTransaction = TimeTrackLogic.Logic.AuxiliarTables.CareerFunctions
                                                    .FirstOrDefault(x => x.IdCareerFunction == id);
                if (typeTransaction != null)
                {
                    if (CrudService.Delete<CareerFunctionDto>(id))
                        AuxiliarTables.CareerFunctions.Remove(typeTransaction);
                    else
                        allDeleted = false;
                }
            }

            // Ids that were no longer cached leave allDeleted true, so the success message can
            // appear when nothing was removed.
            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.ProfessionalCategory), "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            // A failure part way through keeps the earlier deletes, shows no alert and skips the
            // rebind.
            AppLog.Log.Error("Error delete! ", ex);
        }
    }
}
