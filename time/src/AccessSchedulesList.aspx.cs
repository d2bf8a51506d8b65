/*
 * Lists, adds, edits and deletes daily access schedules (AccessScheduleDto) in one of three
 * sections chosen by the "option" query value, with the same access and licence checks on each
 * request. The first request loads every schedule through CrudService, sorted by name, into a
 * session-backed list; every request then binds the grid to that list. The row insert, update and
 * delete handlers write through CrudService, apply the same change to the session list, cancel the
 * grid's own data operation and rebind. A separate button deletes all selected rows, and
 * exceptions in Page_Load and in that button are logged.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

#endregion

public class AccessSchedulesList : BasePageExtended
{
    private string option;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected GenericExport btnExport;
    protected ASPxButton ASPxButtonDelete;

    /// <summary>
    /// Acts as the grid's data source between requests; the row handlers change it in step with
    /// CrudService so edits appear without reloading from storage.
    /// </summary>
    public List<AccessScheduleDto> AccessScheduleList
    {
        get
        {
            return GetSessionValue<List<AccessScheduleDto>>(nameof(AccessScheduleList));
        }
        set
        {
            SetSessionValue(nameof(AccessScheduleList), value);
        }
    }


    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
            var idFunction =  option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsDailySchedule :
            option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportDailySchedule : AppIdentifiers.idFunctionsPortalAccessAccessControlDailySchedule;
            var moduleAvailable = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false :
            option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;
            if (!ValidateUserAccess(idFunction, moduleAvailable))
                return;

            loadLanguageResources();

            // Only the first request queries; later requests reuse the session list, which already
            // holds the edits made by the handlers.
            if (!IsCallback && !IsPostBack)
            {
                base.AddViewPageAudit("DailySchedule");
                AccessScheduleList = TimeTrackLogic.Logic.CrudService.GetAll<AccessScheduleDto>().OrderBy(x => x.Name)
                    .ToList();
            }

            // Bound on every request, postbacks included, so the grid has its data before any row
            // event runs.
            BindGridView();
        }
        catch (Exception ex)
        {
            // The exception is logged and not rethrown, so the page still renders with whatever
            // steps completed before the failure.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.DailySchedule;

        if (option == "1")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsDailySchedule");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportDailySchedule");
        }
        else
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "DailySchedule");
        }

        base.ConfigureGridResources(ASPxGridView1);
    }

    #endregion

    #region Methods

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AccessScheduleList;
        ASPxGridView1.DataBind();
    }

    #endregion

    #region Events

    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // Name is in the required list in RowValidating and is read directly; Description and Code
        // fall back to an empty string when absent.
        var anAccessScheduleDto = new AccessScheduleDto
        {
            Name = e.NewValues["Name"].ToString()
        };
        anAccessScheduleDto.Description = e.NewValues["Description"] != null
            ? e.NewValues["Description"].ToString()
            : string.Empty;
        anAccessScheduleDto.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
        anAccessScheduleDto.Enable = Conversions.GetBool(e.NewValues["Enable"], true);
        // Only the time of day is kept, attached to AppConstants.GetMinimunDate(); for example an
        // input of 08:30 on any date is stored as the minimum date plus 08:30. Stop passes
        // GetEndDay(DateTime.Now) as the fallback to GetDateTime, and only that value's time of
        // day is used.
        anAccessScheduleDto.Start = AppConstants.GetMinimunDate()
            .Add(Conversions.GetDateTime(e.NewValues["Start"]).TimeOfDay);
        anAccessScheduleDto.Stop = AppConstants.GetMinimunDate()
            .Add(Conversions.GetDateTime(e.NewValues["Stop"], AppConstants.GetEndDay(DateTime.Now)).TimeOfDay);
        var anAccessScheduleDto1 = anAccessScheduleDto;
        // The DTO is persisted first and then appended to the session list; the list is not
        // re-sorted, so the new row keeps its place at the end of the list.
        TimeTrackLogic.Logic.CrudService.Add(anAccessScheduleDto1);
        AccessScheduleList.Add(anAccessScheduleDto1);
        // Cancelling stops the grid from running its own insert on top of the one already done;
        // CancelEdit closes the edit form before the rebind.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["IdAccessSchedules"];
        var anAccessScheduleDto = AccessScheduleList.FirstOrDefault(x => x.IdAccessSchedules == id);

        if (anAccessScheduleDto != null)
        {
            // The row is removed from the session list only when Delete returns true, so a failed
            // delete leaves it in the grid.
            if (TimeTrackLogic.Logic.CrudService.Delete<AccessScheduleDto>(id))
                AccessScheduleList.Remove(anAccessScheduleDto);
        }

        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// Changes the session object in place, with the same empty-string, true and minimum-date rules
    /// as insert, and then sends it to CrudService.Update.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdAccessSchedules"];
        var anAccessScheduleDto = AccessScheduleList.FirstOrDefault(x => x.IdAccessSchedules == id);

        if (anAccessScheduleDto != null)
        {
            anAccessScheduleDto.Name = e.NewValues["Name"].ToString();
            anAccessScheduleDto.Description = e.NewValues["Description"] != null
                ? e.NewValues["Description"].ToString()
                : string.Empty;
            anAccessScheduleDto.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
            anAccessScheduleDto.Enable = Conversions.GetBool(e.NewValues["Enable"], true);
            anAccessScheduleDto.Start = AppConstants.GetMinimunDate()
                .Add(Conversions.GetDateTime(e.NewValues["Start"]).TimeOfDay);
            anAccessScheduleDto.Stop = AppConstants.GetMinimunDate().Add(Conversions
                .GetDateTime(e.NewValues["Stop"], AppConstants.GetEndDay(DateTime.Now)).TimeOfDay);
            TimeTrackLogic.Logic.CrudService.Update(anAccessScheduleDto);
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Enable and Description are not in this list, which is why insert and update give them
        // the fallbacks true and empty string.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "Code", "Start", "Stop" },
            "Campo obrigatório");
    }

    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedKeys = ASPxGridView1.GetSelectedFieldValues(new[] { "IdAccessSchedules" });

            if (selectedKeys.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToChooseALineToDelete,
                    "Warning", "");
                return;
            }

            // Becomes false only when Delete returns false; keys not found in the session list are
            // skipped without changing it. With three rows selected and one failed delete, two
            // rows are removed, no success alert is shown, and the grid is rebound.
            var allDeleted = true;

            foreach (var key in selectedKeys)
            {
                // Guid.Parse throws on text that is not a Guid, which the outer catch logs.
                var idToDelete = Guid.Parse(key.ToString());
                var anAccessScheduleDto =
                    AccessScheduleList.FirstOrDefault(x => x.IdAccessSchedules == idToDelete);

                if (anAccessScheduleDto != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<AccessScheduleDto>(idToDelete))
                        AccessScheduleList.Remove(anAccessScheduleDto);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(
                    string.Format(track.resources.Resources.Localization.Resx.DeletedSuccessfullyPersonalized, track.resources.Resources.Localization.Resx.DailySchedule),
                    "Success", "");
            BindGridView();
        }
        catch (Exception ex)
        {
            // After a logged error the grid is not rebound here, though Page_Load bound it earlier
            // in the request.
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    #endregion
}
