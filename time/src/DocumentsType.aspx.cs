/*
 * Shows the document types in Logic.AuxiliarTables.DocumentTypes in a grid keyed by Id, and
 * supports inserting, updating, single-row delete and bulk delete of selected rows. Changes are
 * saved through Logic.CrudService and mirrored in the cached list. Page_Load checks access and, on
 * first load only, records a view audit and applies localized texts. The grid is rebound on every
 * request so callbacks have data. Unlike the country page, no row is reserved, and
 * ConfigureGridResources gets no function ids.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;
using track.domain.Entities;

public class AuxiliaryTables_DocumentsTypeList : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected DevExpress.Web.ASPxButton ASPxButtonDelete;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When access is refused, the method returns before anything is bound.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesDocumentsTypeList))
                return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TypeOfDocuments", "");
                // carregar os textos conforme idioma
                loadLanguageResources();
            }

            // The grid is rebound on every request, including callbacks, because the grid needs
            // its data source to process them.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.TypeOfDocuments);

        SetActiveMenuItems("ParentAuxiliaryTables", "TypeOfDocuments");

        PageHeaderLabel.Text = Resx.TypeOfDocuments;

        // No create, update or delete function ids are passed here, unlike the cost center and
        // country pages.
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        // The cached list is bound directly, so changes made to it by the handlers appear after
        // each rebind.
        ASPxGridView1.DataSource = Logic.AuxiliarTables.DocumentTypes;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Only Name is filled in, so every other property of the new object keeps its default.
        var dto = new DocumentTypeDto
        {
            Name = e.NewValues["Name"].ToString(),
        };

        Logic.CrudService.Add(dto);

        // The new object is appended to the cache so it shows after the rebind below.
        Logic.AuxiliarTables.DocumentTypes.Add(dto);

        // The grid's own insert is cancelled and the new-row form is closed before the cache is
        // rebound.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key field here is Id, and the cast throws if it is not a Guid.
        var id = (Guid)e.Keys["Id"];

        var dto = Logic.AuxiliarTables.DocumentTypes.FirstOrDefault(x => x.Id == id);

        if (dto != null)
        {
            // The cache entry is removed only when the service delete succeeds.
            if (Logic.CrudService.Delete<DocumentTypeDto>(id))
                Logic.AuxiliarTables.DocumentTypes.Remove(dto);
        }

        // The grid's delete is always cancelled, and the user gets no message for success or
        // failure.
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["Id"];

        var dto = Logic.AuxiliarTables.DocumentTypes.FirstOrDefault(x => x.Id == id);

        if (dto != null)
        {
            // The cached object is edited in place before Update is called.
            dto.Name = e.NewValues["Name"].ToString();

            Logic.CrudService.Update(dto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Only Name is required.
        ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new[] { "Name" });
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> list;

            // This collects the Id values of the selected rows.
            list = ASPxGridView1.GetSelectedFieldValues("Id");

            // verificar se existe linhas selecionadas
            if (list.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            // allDeleted turns false only when a service delete returns false. Ids not found in
            // the cache leave it unchanged.
            bool allDeleted = true;

            foreach (object item in list)
            {
                // A value that is not a Guid throws here, which jumps to the catch. Earlier
                // deletes stay done and the grid is not rebound.
                Guid idToDelete = Guid.Parse(item.ToString());

                var dto = Logic.AuxiliarTables.DocumentTypes.FirstOrDefault(x => x.Id == idToDelete);

                if (dto != null)
                {
                    if (Logic.CrudService.Delete<DocumentTypeDto>(idToDelete))
                        Logic.AuxiliarTables.DocumentTypes.Remove(dto);
                    else
                        allDeleted = false;
                }
            }

            // A partial failure shows no alert at all, but the grid is still rebound.
            if (allDeleted)
                ShowAlertBox(Resx.SuccessfullyDeleted, "Success", "");
            // atualizar lista após delete
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete DocumentTypes! ", ex);
        }
    }
}
