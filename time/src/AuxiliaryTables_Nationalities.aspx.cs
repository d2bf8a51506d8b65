/*
 * Code-behind for a page that lists nationalities in a DevExpress grid bound to
 * AuxiliarTables.Nationalities, with add, rename and delete through CrudService. Access, the
 * update/delete/create permissions and the visibility of the delete button all depend on
 * AppIdentifiers function ids. One record, AppIdentifiers.idNationality, gets special handling:
 * the bulk delete skips it, and HtmlRowPrepared hides its row while it stays in the bound data.
 * Each grid edit handler cancels the grid's own data operation, applies the change to the
 * collection and rebinds.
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

public partial class AuxiliaryTables_Nationalities : BasePageExtended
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
            // A failed access check for this page's function id returns before any other work.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalities))
			{
				return;
			}

            // Breadcrumb, header and grid configuration run only on the first non-callback GET.
            // From then on they rely on the controls keeping that state across postbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Nationalities", string.Empty);
                loadLanguageResources();

                // The delete button is hidden when FunctionExists returns false for the delete
                // function id. This happens on the first load only, so the setting carries over
                // through later postbacks.
                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesDelete))
                {
                    ASPxButtonDelete.Visible=false;
                }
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
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Nationalities);
        SetActiveMenuItems("ParentAuxiliaryTables", "Nationalities");
        PageHeaderLabel.Text = Resx.Nationalities;
		// The grid is passed together with the update, delete and create function ids, in that
		// order.
		ConfigureGridResources(
			ASPxGridView1
            , AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesUpdate
			, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesDelete
			, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesNationalitiesCreate           
		);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AuxiliarTables.Nationalities;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var nationalityDto = new NationalityDto
        {
            Name = e.NewValues["Name"].ToString(),
        };
        // CrudService.Add runs before the new DTO joins the bound collection. e.Cancel stops the
        // grid's own insert, and CancelEdit closes the edit form.
        CrudService.Add(nationalityDto);
        AuxiliarTables.Nationalities.Add(nationalityDto);
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The direct cast needs a boxed Guid key. This single-row path does not compare the id
        // with AppIdentifiers.idNationality, unlike the bulk delete below.
        var id = (Guid)e.Keys["IdNationality"];
        var nationalityPositionDto = TimeTrackLogic.Logic.AuxiliarTables.Nationalities.FirstOrDefault(x => x.IdNationality == id);
        if (nationalityPositionDto != null)
        {
            // The collection loses the row only when CrudService.Delete returns true. An unknown
            // id or a false result still rebinds with nothing removed.
            if (CrudService.Delete<NationalityDto>(id))
                AuxiliarTables.Nationalities.Remove(nationalityPositionDto);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdNationality"];
        var nationalityPositionDto = TimeTrackLogic.Logic.AuxiliarTables.Nationalities.FirstOrDefault(x => x.IdNationality == id);
        if (nationalityPositionDto != null)
        {
            // The name is set on the instance held in the collection before it is passed to
            // CrudService.Update. An id that is not found skips both steps, but the edit form
            // still closes.
            nationalityPositionDto.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(nationalityPositionDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] 
        { 
            "Name"
        }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var fieldValues = ASPxGridView1.GetSelectedFieldValues("IdNationality");

            if (fieldValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            // allDeleted turns false only when a CrudService delete returns false. Skipped and
            // unfound ids leave it true.
            var allDeleted = true;

            foreach (var keyValue in fieldValues)
            {
                var selectedId = Guid.Parse(keyValue.ToString());
                // The id equal to AppIdentifiers.idNationality is skipped without touching
                // allDeleted. So selecting only that row still produces the success alert while
                // deleting nothing.
                if (selectedId != AppIdentifiers.idNationality)
                {
                    var typeTransaction = TimeTrackLogic.Logic.AuxiliarTables.Nationalities.FirstOrDefault(x => x.IdNationality == selectedId);
                    if (typeTransaction != null)
                    {
                        if (CrudService.Delete<NationalityDto>(selectedId))
                            AuxiliarTables.Nationalities.Remove(typeTransaction);
                        else
                            allDeleted = false;
                    }
                }                            
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Nationality), "Success");
            // The rebind happens only if the loop finishes. A Guid.Parse failure jumps to the
            // catch, which logs and returns.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Only data rows are checked. Each key is parsed from its string form, so a key that is
        // not a Guid would throw here.
        if (e.RowType == GridViewRowType.Data && Guid.Parse(e.KeyValue.ToString()) == AppIdentifiers.idNationality )
        {
            // Hide the entire row
            e.Row.Style["display"] = "none";
            // Both steps are used: the inline style hides the row in the client markup, and
            // Visible set to false keeps the server from rendering it.
            e.Row.Visible = false;
        }
    }
}
