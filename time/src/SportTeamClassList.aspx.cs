/*
 * Lists team classes in a grid and keeps the fetched list in session, so postbacks and callbacks
 * rebind without querying again. Deletes and inline edits cancel the grid's own operation, call
 * CrudService directly, then refetch through GetData so the session copy matches storage. Full
 * viewing and editing happen on the details page, whose address prefix is handed to client script
 * through the grid.
 */
#region using

using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

#endregion

public partial class SportTeamClassList : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        //==================================
        //   Portal - Sport Team Class
        //==================================
        if (!ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessSportTeamClass, TimeTrackLogic?.fLicence?.ModuleSport == true))
        {
            return;
        }

        loadLanguageResources();

        // The first GET fetches fresh data; any postback or callback rebinds the session copy,
        // which the grid needs bound before it can handle edits or deletes.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("WeeklySchedule", "");

            GetData();
        }
        else
        {
            BindGridView();
        }

        // Set on every request so client script can read the details page prefix, which ends in
        // id= for the row key to follow.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "SportTeamClassDetails.aspx?id=";

    }

    private void GetData()
    {
        SportTeamClassListDto = TimeTrackLogic.Logic.CrudService.GetAll<SportTeamClassDto>()
            .OrderBy(x => x.Name)
            .ToList();

        BindGridView();
    }

    /// <summary>
    /// Stored in session under a fixed key, so it survives across requests and is replaced whole by
    /// GetData.
    /// </summary>
    public List<SportTeamClassDto> SportTeamClassListDto
    {
        get => GetSessionValue<List<SportTeamClassDto>>("SportTeamClassListDto");
        set => SetSessionValue("SportTeamClassListDto", value);
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.TeamClasses;
        UpdateBreadcrumbText(Resx.Sport, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentSport", "SportTeamClassList");
        ButtonNew.Text = Resx.New;

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = SportTeamClassListDto;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting on its own; the row is removed through
        // CrudService instead, and the outcome reaches the client through cpAlertIcon and
        // cpAlertMessage.
        e.Cancel = true;

        try
        {
            Guid id;
            if (Guid.TryParse(e.Keys["IdSportTeamClasses"].ToString(), out id))
            {
                TimeTrackLogic.Logic.CrudService.Delete<SportTeamClassDto>(id);

                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.SuccessfullyDeleted;

                GetData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and reported to the client in the same way as an unparsable
            // key.
            AppLog.Log.Error("Error delete: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeleting;
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        this.Page.Response.Redirect("~/Sport/SportTeamClassDetails.aspx");
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        //==============================
        // Inline Editing
        //==============================

        Guid id = (Guid)e.Keys["IdSportTeamClasses"];
        // Edits the cached object in place and then saves it; a key not found in the session list
        // saves nothing, but the grid still reloads.
        var dto = SportTeamClassListDto.FirstOrDefault(x => x.IdSportTeamClasses == id);

        if (dto != null)
        {
            dto.Name = e.NewValues["Name"].ToString();
            // A cleared code is stored as an empty string.
            dto.Code = e.NewValues["Code"] != null ? e.NewValues["Code"].ToString() : string.Empty;
            dto.Enable = Conversions.GetBool(e.NewValues["Enable"], true);

            TimeTrackLogic.Logic.CrudService.Update(dto);
        }

        // Cancel and CancelEdit end edit mode without the grid's own update, and GetData refetches
        // so the grid shows the stored values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        GetData();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name and Enable must be filled before RowUpdating runs.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name", "Enable" }, "Campo obrigatório");
    }

}
