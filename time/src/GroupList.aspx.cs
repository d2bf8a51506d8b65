/*
 * Lists groups in a grid and lets the user add, edit and delete them in place. The option query
 * value picks the visitors, sport or access-control context, as in the related schedule page. The
 * list is loaded ordered by Name on the first request and kept in session. Each grid event writes
 * through CrudService, then changes the session list to match and rebinds. The grid's own data
 * operations are cancelled because the list is managed here.
 */
#region

using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

#endregion

public partial class GroupList : BasePageExtended
{
    /// <summary>
    /// Session-backed group list bound to the grid on every request. The row handlers keep it
    /// matching the stored data.
    /// </summary>
    public List<GroupDto> GroupListDto
    {
        get => GetSessionValue<List<GroupDto>>("GroupListDto");
        set => SetSessionValue("GroupListDto", value);
    }

    private string option;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Any exception during loading is only logged, so the page still renders even if access
        // checks or loading fail part-way.
        try
        {
            option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";

            var appId = option == "1"
                ? AppIdentifiers.idFunctionsPortalAccessVisitorsGroups
                : option == "2"
                    ? AppIdentifiers.idFunctionsPortalAccessSportGroups
                    : AppIdentifiers.idFunctionsPortalAccessAccessControlGroups;
            var isModuleEnabled = option == "1"
                ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false
                : option == "2"
                    ? TimeTrackLogic?.fLicence?.ModuleSport ?? false
                    : true;
            if (!ValidateUserAccess(appId, isModuleEnabled)) return;


            loadLanguageResources();

            // The list is loaded only on the first request. Later requests reuse the session copy,
            // so changes made elsewhere show only after a fresh load.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Groups");

                GroupListDto = TimeTrackLogic.Logic.CrudService.GetAll<GroupDto>().OrderBy(x => x.Name).ToList();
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
        PageHeaderLabel.Text = Resx.Groups;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsGroups");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportGroups");
        }
        else
        {
            UpdateBreadcrumbText(Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "Groups");
        }

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = GroupListDto;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Name is read without a null check, and RowValidating lists Name as required. Enable falls
    /// back to true and both entry counts to 0. The new item is appended at the end of the session
    /// list, so it stays out of name order until the next fresh load.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newItem = new GroupDto
        {
            Name = e.NewValues["Name"].ToString(),
            Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty,
            Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty,
            Enable = Conversions.GetBool(e.NewValues["Enable"], true),
            DaillyEntries = Conversions.GetInt(e.NewValues["DaillyEntries"], 0),
            WeekEntries = Conversions.GetInt(e.NewValues["WeekEntries"], 0)
        };

        TimeTrackLogic.Logic.CrudService.Add(newItem);

        GroupListDto.Add(newItem);

        // Cancelling stops the grid's own insert, because the item was already stored and added to
        // the list above. CancelEdit then closes the edit form.
        e.Cancel = true;

        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    /// <summary>
    /// The stored group is deleted only when its id is in the session list. The row leaves the list
    /// only if Delete reports success, so a failed delete leaves it visible.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        var id = (Guid)e.Keys["IdGroups"];
        var itemToRemove = GroupListDto.FirstOrDefault(x => x.IdGroups == id);

        if (itemToRemove != null)
        {
            if (TimeTrackLogic.Logic.CrudService.Delete<GroupDto>(id))
                GroupListDto.Remove(itemToRemove);
        }

        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// The matched session object is changed in place and then passed to Update, so the grid shows
    /// the new values even without a reload. An id missing from the list changes nothing.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        var id = (Guid)e.Keys["IdGroups"];
        var item = GroupListDto.FirstOrDefault(x => x.IdGroups == id);

        if (item != null)
        {
            item.Name = e.NewValues["Name"].ToString();
            item.Description = e.NewValues["Description"] != null ? e.NewValues["Description"].ToString() : string.Empty;
            item.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
            item.Enable = Conversions.GetBool(e.NewValues["Enable"], true);
            item.DaillyEntries = Conversions.GetInt(e.NewValues["DaillyEntries"], 0);
            item.WeekEntries = Conversions.GetInt(e.NewValues["WeekEntries"], 0);

            TimeTrackLogic.Logic.CrudService.Update(item);
        }

        e.Cancel = true;

        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "Code" }, "Campo obrigatório");
    }

    /// <summary>
    /// Deletes every selected group one at a time. A failed delete keeps its row and suppresses the
    /// success alert, but no other message is shown. Ids not in the session list are skipped and do
    /// not count as failures.
    /// </summary>
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedItemsId = ASPxGridView1.GetSelectedFieldValues("IdGroups");

            if (selectedItemsId.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, LevelAlert.Warning.ToString());
                return;
            }

            var allDeleted = true;

            foreach (var item in selectedItemsId)
            {
                // Guid.Parse throws on a value that is not a Guid. The catch below then logs it,
                // and the remaining rows are not processed.
                var idToDelete = Guid.Parse(item.ToString());
                var itemToRemove = GroupListDto.FirstOrDefault(x => x.IdGroups == idToDelete);

                if (itemToRemove != null)
                {
                    if (TimeTrackLogic.Logic.CrudService.Delete<GroupDto>(idToDelete))
                        GroupListDto.Remove(itemToRemove);
                    else
                        allDeleted = false;
                }
            }

            if (allDeleted)
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Groups), LevelAlert.Success.ToString());
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }
}
