/*
 * Shows the material request options in Logic.AuxiliarTables.MaterialRequestOptions in a grid
 * keyed by Id, with a Name and an Enable flag. It supports inserting, updating, single-row delete
 * and bulk delete, each saved through Logic.CrudService and mirrored in the cached list. Page_Load
 * checks access, records a view audit and applies localized texts on first load only, then rebinds
 * the grid on every request so callbacks have data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.domain;
using track.domain.Entities;

public class AuxiliaryTables_MaterialRequestOptionsList : BasePageExtended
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
            // When access is refused, the method returns before the grid is bound.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesMaterialRequestOptionsList))
                return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MaterialRequest", "");
                // carregar os textos conforme idioma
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
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.MaterialRequest);

        SetActiveMenuItems("ParentAuxiliaryTables", "MaterialRequestOptions");

        PageHeaderLabel.Text = Resx.MaterialRequest;

        // Only the grid is passed, with no function ids.
        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        // The cached list is bound directly, so cache changes made by the handlers appear after
        // each rebind.
        ASPxGridView1.DataSource = Logic.AuxiliarTables.MaterialRequestOptions;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Convert.ToBoolean returns false for null and parses strings such as "True". For example,
        // an Enable value of null gives false.
        var dto = new MaterialRequestOptionDto
        {
            Name = e.NewValues["Name"].ToString(),
            Enable= Convert.ToBoolean(e.NewValues["Enable"]),

        };

        Logic.CrudService.Add(dto);

        // The new object is appended to the cache so the row appears after the rebind.
        Logic.AuxiliarTables.MaterialRequestOptions.Add(dto);

        // The grid's insert is cancelled and the form is closed before the cache is rebound.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key field is Id, and the cast throws if it is not a Guid.
        var id = (Guid)e.Keys["Id"];

        var dto = Logic.AuxiliarTables.MaterialRequestOptions.FirstOrDefault(x => x.Id == id);

        if (dto != null)
        {
            // The cache entry is removed only when the service delete succeeds.
            if (Logic.CrudService.Delete<MaterialRequestOptionDto>(id))
                Logic.AuxiliarTables.MaterialRequestOptions.Remove(dto);
        }

        // The grid's delete is always cancelled, and no result is shown to the user.
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["Id"];

        var dto = Logic.AuxiliarTables.MaterialRequestOptions.FirstOrDefault(x => x.Id == id);

        if (dto != null)
        {
            dto.Name = e.NewValues["Name"].ToString();
            // Enable goes through the same Convert.ToBoolean rule as on insert.
            dto.Enable = Convert.ToBoolean(e.NewValues["Enable"]);

            // The cached object is already changed, so the new values are shown after the rebind
            // below.
            Logic.CrudService.Update(dto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Both Name and Enable are required here, so a missing Enable fails validation before
        // Convert.ToBoolean ever sees a null.
        ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new[] { "Name", "Enable" });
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

            // allDeleted becomes false only when a service delete fails. Ids missing from the
            // cache are skipped without changing it.
            var allDeleted = true;

            foreach (object item in list)
            {
                // A value that is not a Guid throws here. The catch then ends the loop without
                // rebinding, and earlier deletes remain.
                Guid idToDelete = Guid.Parse(item.ToString());

                var dto = Logic.AuxiliarTables.MaterialRequestOptions.FirstOrDefault(x => x.Id == idToDelete);

                if (dto != null)
                {
                    if (Logic.CrudService.Delete<MaterialRequestOptionDto>(idToDelete))
                        Logic.AuxiliarTables.MaterialRequestOptions.Remove(dto);
                    else
                        allDeleted = false;
                }
            }

            // The success text is built from DeletedSuccessfullyPersonalized with MaterialRequest
            // filled in. On a partial failure no alert is shown.
            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.MaterialRequest), "Success", "");
            // atualizar lista após delete
            BindGridView();
        }
        catch (Exception ex)
        {
            // An exception caught here leaves the grid unbound for this request.
            AppLog.Log.Error("Error delete EmployeeWorkCity! ", ex);
        }
    }
}
