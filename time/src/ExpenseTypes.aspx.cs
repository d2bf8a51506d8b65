/*
 * Maintains the list of expense types in an editable grid bound to an in-memory collection of the
 * auxiliary tables. Each insert, update and delete writes through the CRUD service and then
 * mirrors the change into that collection, so the grid, rebound afterwards, matches storage
 * without a reload. Every grid data event is cancelled after doing its own work so the grid does
 * not repeat it.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AuxiliaryTables_ExpenseTypes : BasePageExtended
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalExpensesType)) return;

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Tipos de despesa", "");
                loadLanguageResources();
            }
            BindGridView();
        }
        catch (Exception exception) {
            AppLog.Log.Error(exception.Message, exception);
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Employees, "Tipos de despesa");
        
        SetActiveMenuItems("ParentEmployees", "ExpenseTypes");
        
        PageHeaderLabel.Text = "Tipos de despesa";

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        // Binds to the shared collection rather than a fresh query, so it only stays current
        // because each handler below also edits that collection.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes;
        ASPxGridView1.DataBind();
    }

    #region Events

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // The new type is added to the collection without checking the result of the service call.
        var newItem = new ExpenseTypeDto(){Name = e.NewValues["Name"].ToString()};
        TimeTrackLogic.Logic.CrudService.Add(newItem);
        TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes.Add(newItem);
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["Id"];
        var item = TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes.FirstOrDefault(x => x.Id == id);
        if (item != null)
        {
            // The entry leaves the collection only when the service reports the delete succeeded,
            // so a failed delete keeps it in the grid.
            if (TimeTrackLogic.Logic.CrudService.Delete<ExpenseTypeDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes.Remove(item);
        }
        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["Id"];
        var item = TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes.FirstOrDefault(x => x.Id == id);
        if (item != null)
        {
            // The cached entry is changed before the service update, so the grid shows the new
            // name whatever the update does.
            item.Name = e.NewValues["Name"].ToString();
            TimeTrackLogic.Logic.CrudService.Update(item);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Blocks saving a row whose Name is empty, which the inserting and updating handlers rely
        // on when calling ToString on it.
        ValidateRequiredFields(sender as ASPxGridView, e, new string[] { "Name" }, "Campo obrigatório");
    }
    
    #endregion
    
    #region btns

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var rows = ASPxGridView1.GetSelectedFieldValues("Id");
            if (rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            var allDeleted = true;

            // Ids not found in the collection are skipped without affecting the result; any failed
            // delete clears allDeleted so the success alert is not shown.
            foreach (var row in rows)
            {
                var idToDelete = System.Guid.Parse(row.ToString());
                var itemToDelete =
                    TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes.FirstOrDefault(x => x.Id == idToDelete);
                if (itemToDelete != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<ExpenseTypeDto>(idToDelete))
                        TimeTrackLogic.Logic.AuxiliarTables.ExpenseTypes.Remove(itemToDelete);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized,
                    Resources.Localization.Resx.CityOfWork), "Success");

            BindGridView();
        }
        catch (Exception exception)
        {
            AppLog.Log.Error("Error delete! ", exception);
        }
    }

    #endregion
}
