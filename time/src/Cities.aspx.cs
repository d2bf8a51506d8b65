/*
 * Maintains the city lookup table in an editable grid bound to the shared list
 * Logic.AuxiliarTables.Cities. CrudService writes are mirrored into that list after each insert,
 * update or delete. The row keyed by AppIdentifiers.idCity is hidden when the grid renders and
 * skipped by the bulk delete button. Handlers cancel the grid's own data operations and rebind
 * from the list, and the delete button is hidden without delete permission.
 */
using System;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AuxiliaryTables_Cities : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCities)) return;

            // Labels and grid resources are set on every request, callbacks included.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Cities");

                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesDelete))
                    ASPxButtonDelete.Visible = false;
            }

            // Rebinding on every request keeps the grid's source set for callbacks and reflects
            // any bulk delete.
            BindGridView();
        }
        catch (Exception exception)
        {
            AppLog.Log.Error(exception.Message,exception);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.AuxiliaryTables, Resources.Localization.Resx.Cities);
        SetActiveMenuItems("ParentAuxiliaryTables", "Cities");

        PageHeaderLabel.Text = Resources.Localization.Resx.Cities;

        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesUpdate,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesDelete, AppIdentifiers.idFunctionstimetrackPortalConfigurationsAuxiliaryTablesCitiesCreate);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = Logic.AuxiliarTables.Cities;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        var newRow = new CityDto
        {
            Name = e.NewValues["Name"].ToString()
        };

        Logic.CrudService.Add(newRow);

        // Adding the new city to the shared list lets the grid show it without reloading the
        // table.
        Logic.AuxiliarTables.Cities.Add(newRow);
        // Cancel stops the grid's own insert, and CancelEdit closes the edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The cast throws if the key is not a Guid. An id not in the shared list deletes nothing,
        // but the grid is still rebound.
        var idRow = (Guid)e.Keys["IdCity"];
        var row = Logic.AuxiliarTables.Cities.FirstOrDefault(x => x.IdCity == idRow);
        if (row != null)
        {
            Logic.CrudService.Delete<CityDto>(idRow);

            Logic.AuxiliarTables.Cities.Remove(row);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var idRow = (Guid)e.Keys["IdCity"];
        var row = Logic.AuxiliarTables.Cities.FirstOrDefault(x => x.IdCity == idRow);

        if (row != null)
        {
            // Changing the shared object in place before Update keeps the list and the store on
            // the same name.
            row.Name = e.NewValues["Name"].ToString();

            Logic.CrudService.Update(row);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        var grid = (ASPxGridView)sender;
        // The grid raises this before RowInserting and RowUpdating, so Name is checked before
        // those handlers read it.
        ValidateRequiredFields(grid, e, new[] { "Name" }, "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Each checked row's IdCity comes back. An empty selection only shows a warning.
            var selectedValues = ASPxGridView1.GetSelectedFieldValues("IdCity");
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var value in selectedValues)
            {
                // A parse failure throws into the catch, which only logs, leaving earlier
                // deletions in place.
                var idToDelete = Guid.Parse(value.ToString());

                // This id is never deleted here even when selected, matching the row hidden in
                // HtmlRowPrepared.
                if (idToDelete == AppIdentifiers.idCity)
                    continue;

                var rowToDelete = Logic.AuxiliarTables.Cities.FirstOrDefault(x => x.IdCity == idToDelete);

                if (rowToDelete != null)
                {
                    Logic.CrudService.Delete<CityDto>(idToDelete);

                    Logic.AuxiliarTables.Cities.Remove(rowToDelete);
                }
            }

            // The message is shown once after the loop, even when every selected id was skipped or
            // not found.
            ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.CityOfWork), "Success");
            
            BindGridView();
        }
        catch (Exception exception)
        {
            AppLog.Log.Error("Error delete city! ",exception);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Only data rows have their key compared with AppIdentifiers.idCity. Other row types are
        // left as they are.
        if (e.RowType == GridViewRowType.Data && Guid.Parse(e.KeyValue.ToString()) == AppIdentifiers.idCity)
        {
            //hide the row
            e.Row.Style["display"] = "none";
            e.Row.Visible = false;
        }
    }
}
