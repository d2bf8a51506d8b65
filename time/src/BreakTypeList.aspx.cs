/*
 * Lets users list, add, edit and delete break types in a DevExpress grid bound to the cached list
 * TimeTrackLogic.Logic.AuxiliarTables.BreakTypes. Each request checks read access, loads captions
 * and rebinds the grid, and first-time GETs also record a page audit. Each grid edit handler
 * writes through CrudService, mirrors the change in the cached list, cancels the grid's own data
 * operation and rebinds, so the cache and the database are kept in step by hand. This page never
 * deletes four reserved break type ids, and it hides the row of one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Helpers;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public class BreakTypeList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without read access the method returns before captions are loaded or the grid is
            // bound.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsBreakTypeRead))
            {
                return;
            }

            // Captions and grid resources are set on every request, including postbacks and
            // callbacks, and not only on the first load.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // The audit entry and the delete button's visibility are handled only on the first
                // GET.
                AddViewPageAudit("BreakTypes");

                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsBreakTypeDelete))
                {
                    ASPxButtonDelete.Visible = false;
                }
            }

            // The grid is rebound on every request, including callbacks, so the edit, delete and
            // selection events find their rows in the cached list.
            BindGridView();
        }
        catch (System.Exception ex)
        {
            // Any failure here, including in the access check or in binding, is only logged, and
            // no alert is shown.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Method to load language resources
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(
            Resources.Localization.Resx.Settings,
            Resources.Localization.Resx.BreakTypes);
        SetActiveMenuItems("ParentSettings", "BreakTypes");

        PageHeaderLabel.Text = Resources.Localization.Resx.BreakTypes;

        ConfigureGridResources(
            ASPxGridView1,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsBreakTypeUpdate,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsBreakTypeDelete,
            AppIdentifiers.idFunctionstimetrackPortalConfigurationsBreakTypeCreate);
    }

    /// <summary>
    /// Method to bind the grid view
    /// </summary>
    private void BindGridView()
    {
        // Binds directly to the shared cached list, so after each successful database write the
        // handlers below must add to or remove from this same list for the grid to show the
        // change.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.AuxiliarTables.BreakTypes;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Passes a message and an icon key to client script through the grid's JSProperties, which
    /// DevExpress returns with the callback result for the client to show.
    /// </summary>
    private static void QueueGridAlert(ASPxGridView grid, string message, string alertIconKey)
    {
        grid.JSProperties["cpAlertMessage"] = message;
        grid.JSProperties["cpAlertIcon"] = alertIconKey;
    }

    /// <summary>
    /// Handles the RowInserting event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="ASPxDataInsertingEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        try
        {
            // DefaultDuration keeps only the time of day of the entered value and adds it to
            // AppConstants.GetMinimunDate(). For an entry of 00:45, the stored value is that
            // minimum date plus 45 minutes. Name is read without a null check, and RowValidating
            // lists it as required.
            var breakTypeDto = new BreakTypeDto
            {
                Name = e.NewValues["Name"].ToString(),
                Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty,
                DefaultDuration = AppConstants.GetMinimunDate().Add((Conversions.GetDateTime(e.NewValues["DefaultDuration"])).TimeOfDay)
            };

            // On a false result nothing is added to the cache. The edit form is closed and an
            // error alert is queued for the client.
            if (!TimeTrackLogic.Logic.CrudService.Add(breakTypeDto))
            {
                AppLog.Log.Error(
                    "BreakTypeList.ASPxGridView1_RowInserting: CrudService.Add returned false; break type was not persisted.");
                QueueGridAlert(
                    ASPxGridView1,
                    Resources.Localization.Resx.ErrorSavingToDatabase,
                    "e");
                e.Cancel = true;
                ASPxGridView1.CancelEdit();
                return;
            }

            // The cached list is updated only after the database add succeeded, which keeps the
            // grid's data source in step with the stored rows.
            TimeTrackLogic.Logic.AuxiliarTables.BreakTypes.Add(breakTypeDto);
            // Cancelling stops the grid from running its own insert against the data source,
            // because the row was already added by hand above.
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
            // Exceptions, such as a null Name reaching ToString, get the same alert and closed
            // editor as a failed save.
            QueueGridAlert(ASPxGridView1, Resources.Localization.Resx.ErrorSavingToDatabase, "e");
            e.Cancel = true;
            ASPxGridView1.CancelEdit();
        }
    }

    /// <summary>
    /// Handles the RowDeleting event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="ASPxDataDeletingEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The key is cast straight to Guid, so the grid's IdBreakType key must hold Guid values.
        var id = (Guid)e.Keys["IdBreakType"];
        var breakTypeDto = TimeTrackLogic.Logic.AuxiliarTables.BreakTypes.FirstOrDefault(x => x.IdBreakType == id);

        // Reserved break types are skipped silently, and so are ids not found in the cache. No
        // alert is queued in either case.
        if (breakTypeDto != null
            && id != AppIdentifiers.idBreakType
            && id != AppIdentifiers.idBreakTypeDinner
            && id != AppIdentifiers.idBreakTypeLunch
            && id != AppIdentifiers.idBreakTypeSnack)
        {
            // The cached item is removed only when the database delete reports success.
            if (TimeTrackLogic.Logic.CrudService.Delete<BreakTypeDto>(id))
                TimeTrackLogic.Logic.AuxiliarTables.BreakTypes.Remove(breakTypeDto);
        }

        // The grid's own delete is always cancelled and the grid rebound, whether or not anything
        // was deleted.
        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// Handles the RowUpdating event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="ASPxDataUpdatingEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdBreakType"];
        var breakTypeDto = TimeTrackLogic.Logic.AuxiliarTables.BreakTypes.FirstOrDefault(x => x.IdBreakType == id);

        // If the id is not in the cache, the edit is dropped without any message, and the editor
        // is still closed below.
        if (breakTypeDto != null)
        {
            // The cached DTO is changed before the database update, so a failed update leaves
            // unsaved values in the cache until the reload below.
            breakTypeDto.Name = e.NewValues["Name"].ToString();
            breakTypeDto.Description = e.NewValues["Description"] != null
                ? e.NewValues["Description"].ToString()
                : string.Empty;
            breakTypeDto.DefaultDuration = AppConstants.GetMinimunDate().Add((Conversions.GetDateTime(e.NewValues["DefaultDuration"])).TimeOfDay);

            if (!TimeTrackLogic.Logic.CrudService.Update(breakTypeDto))
            {
                AppLog.Log.Error($"BreakTypeList.ASPxGridView1_RowUpdating: CrudService.Update returned false for IdBreakType {id}.");
                QueueGridAlert(
                    ASPxGridView1,
                    Resources.Localization.Resx.ErrorSavingToDatabase,
                    "e");
                // Reloading the whole list from the database, in ascending order of Name, discards
                // the edits made to the cached DTO above.
                TimeTrackLogic.Logic.AuxiliarTables.BreakTypes = TimeTrackLogic.Logic.CrudService
                    .GetAll<BreakTypeDto>(track.application.Models.CrudOrderBy.Ascending("Name"))
                    .ToList();
            }
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// Handles the RowValidating event of the ASPxGridView1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="ASPxDataValidationEventArgs"/> instance containing the event data.</param>
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name and DefaultDuration are the two fields that the insert and update handlers read
        // without a fallback value.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "DefaultDuration" });
    }

    /// <summary>
    /// Handles the Click event of the ASPxButtonDelete control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // The selection holds IdBreakType values despite the variable's name. Each value is
            // parsed back to a Guid from its string form.
            List<object> selectedMonths = ASPxGridView1.GetSelectedFieldValues(new string[] { "IdBreakType" });

            if (selectedMonths.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
            }
            else
            {
                // Stays true when ids are skipped as reserved or are not found in the cache, so
                // the success message can appear even when nothing was deleted. Only a false
                // result from CrudService.Delete clears it, and in that case no message is shown
                // at all.
                var allDeleted = true;

                foreach (var id in selectedMonths)
                {
                    var idToDelete = Guid.Parse(id.ToString());

                    if (idToDelete == AppIdentifiers.idBreakType
                        || idToDelete == AppIdentifiers.idBreakTypeDinner
                        || idToDelete == AppIdentifiers.idBreakTypeLunch
                        || idToDelete == AppIdentifiers.idBreakTypeSnack)
                    {
                        continue;
                    }

                    var breakTypeDto = TimeTrackLogic.Logic.AuxiliarTables.BreakTypes.FirstOrDefault(x => x.IdBreakType == idToDelete);

                    if (breakTypeDto != null)
                    {
                        if (TimeTrackLogic.Logic.CrudService.Delete<BreakTypeDto>(idToDelete))
                            TimeTrackLogic.Logic.AuxiliarTables.BreakTypes.Remove(breakTypeDto);
                        else
                            allDeleted = false;
                    }
                }

                if (allDeleted)
                    ShowAlertBox(string.Format(Resources.Localization.Resx.DeletedSuccessfullyPersonalized, Resources.Localization.Resx.BreakTypes), "Success");
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged, with no alert. Deletions completed before the exception
            // remain in both the database and the cache.
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Hides the data row of the reserved idBreakType both with CSS and with Visible = false,
        // so that break type never appears in the rendered grid even though it stays in the data
        // source. KeyValue is parsed from its string form, which needs a non-null Guid key.
        if (e.RowType == GridViewRowType.Data && Guid.Parse(e.KeyValue.ToString()) == AppIdentifiers.idBreakType)
        {
            e.Row.Style["display"] = "none";
            e.Row.Visible = false;
        }
    }
}
