/*
 * Shows the countries in Logic.AuxiliarTables.Countries in a grid and supports inserting,
 * updating, single-row delete and bulk delete of selected rows. Each change is saved through
 * Logic.CrudService and mirrored in that cached list. Page_Load checks access; on first load only,
 * it records a view audit, loads localized texts and hides the bulk delete button when the delete
 * function is unavailable. The grid is rebound on every request. The country whose id equals
 * AppIdentifiers.idCountry stays in the bound list but is hidden when rows are rendered and is
 * skipped by bulk delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using track.infrastructure.logging;
using track.domain.Entities;
using track.resources.Resources.Localization;
using track.domain;

public class AuxiliaryTables_Countries : BasePageExtended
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
            // When access is refused, nothing after this point runs, including the grid bind.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountries))
                return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Countries", "");

                // carregar os textos conforme idioma
                loadLanguageResources();

                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            // The grid is rebound on every request so it has a data source during callbacks.
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindGridView()
    {
        // The cached list itself is bound, so handlers that add to it or remove from it show their
        // changes after the next BindGridView.
        ASPxGridView1.DataSource = Logic.AuxiliarTables.Countries;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AuxiliaryTables, Resx.Countries);

        SetActiveMenuItems("ParentAuxiliaryTables", "Countries");

        PageHeaderLabel.Text = Resx.Countries;

        ConfigureGridResources(ASPxGridView1,
                AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesUpdate,
                AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesDelete,
                AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCountriesCreate);
    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Only Name is set, so every other property of the new object keeps its default when it is
        // passed to Add.
        var dto = new CountryDto
        {
            Name = e.NewValues["Name"].ToString(),
        };
        
        Logic.CrudService.Add(dto);
        
        // The new object is appended to the cache so the row appears after the rebind without
        // reloading the list.
        Logic.AuxiliarTables.Countries.Add(dto);

        // Cancel stops the grid's own insert, and CancelEdit closes the new-row form before the
        // cache is rebound.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // IdCountry is the grid's key field, and the cast throws if the key is not a Guid.
        var id = (Guid)e.Keys["IdCountry"];

        var dto = Logic.AuxiliarTables.Countries.FirstOrDefault(x => x.IdCountry == id);

        if (dto != null)
        {
            // The cache entry is removed only when the service delete succeeds.
            if (Logic.CrudService.Delete<CountryDto>(id))
                Logic.AuxiliarTables.Countries.Remove(dto);
        }

        // The grid's delete is always cancelled, and no message is shown for success or failure.
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdCountry"];

        var dto = Logic.AuxiliarTables.Countries.FirstOrDefault(x => x.IdCountry == id);

        if (dto != null)
        {
            // The cached object is changed before Update is called, so the new name is shown after
            // the rebind.
            dto.Name = e.NewValues["Name"].ToString();

            Logic.CrudService.Update(dto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((DevExpress.Web.ASPxGridView)sender, e, new[] { "Name" });
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            List<object> list;

            // This returns the IdCountry values of the selected rows as objects.
            list = ASPxGridView1.GetSelectedFieldValues("IdCountry");

            // verificar se existe linhas selecionadas
            if (list.Count == 0)
            {
                // With nothing selected, the user is warned and nothing is rebound.
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning", "");
                return;
            }

            // allDeleted becomes false only when a service delete fails. Skipped ids do not change
            // it, whether reserved or not found in the cache. For example, with three rows
            // selected and one failed delete, the other two are removed but no success alert is
            // shown.
            var allDeleted = true;

            foreach (object item in list)
            {
                // Guid.Parse throws if the value is not a Guid. The catch below then stops the
                // loop, and earlier deletes stay done.
                Guid idToDelete = Guid.Parse(item.ToString());

                // The reserved country is skipped even if it was selected.
                if (idToDelete == AppIdentifiers.idCountry)
                {
                    continue;
                }

                var dto = Logic.AuxiliarTables.Countries.FirstOrDefault(x => x.IdCountry == idToDelete);

                if (dto != null)
                {
                    if (Logic.CrudService.Delete<CountryDto>(idToDelete))
                        Logic.AuxiliarTables.Countries.Remove(dto);
                    else
                        allDeleted = false;
                }
            }

            // On a partial failure no alert is shown at all, but the grid is still rebound.
            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Country), "Success", "");
            // atualizar lista após delete
            BindGridView();
        }
        catch (Exception ex)
        {
            // When an exception is caught here, BindGridView is not reached.
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    /// <summary>
    /// Only data rows are checked. The reserved country's row is hidden both by CSS and by
    /// Visible=false, so it never shows although it stays in the data source.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            Guid countryId = Guid.Parse(e.KeyValue.ToString());
            if (countryId == AppIdentifiers.idCountry)
            {
                e.Row.Style["display"] = "none";
                e.Row.Visible = false;
            }
        }
    }
}
