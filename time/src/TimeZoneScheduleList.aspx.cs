/*
 * Lists weekly schedules (TimeZoneDto) in a grid for the visitors, sport or access control area
 * chosen by the option query value. The list is loaded on the first GET, sorted by name, kept in
 * session and rebound from there on each postback or callback. Row deletes and inline edits are
 * handled here through CrudService, and the list is then reloaded. The grid's own delete and
 * update are cancelled. Creating or opening a schedule goes to TimeZoneScheduleDetails.aspx with
 * the same option.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using Resources = track.resources.Resources.Localization.Resx;

public partial class TimeZoneScheduleList : BasePageExtended
{
    /// <summary>
    /// Session-backed copy of the grid data. RowUpdating edits objects in this list before saving
    /// them.
    /// </summary>
    public List<TimeZoneDto> TimeZoneList
    {
        get { return GetSessionValue<List<TimeZoneDto>>("TimeZoneList"); }
        set { SetSessionValue("TimeZoneList", value); }
    }

    private string option;

    private void Page_Load(object sender, EventArgs e)
    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";
        Guid? idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorsWeeklySchedule : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportWeekSchedule : AppIdentifiers.idFunctionsPortalAccessAccessControlWeeklySchedule;
        bool isModuleActive = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors == true : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport == true : true;
        if (!ValidateUserAccess(idFunction, isModuleActive))
            return;

        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("WeeklySchedule", "");
            GetData(); // Get Data Once
        }
        else
        {
            // Postbacks and callbacks rebind from the session list, so the grid has data without
            // another query.
            BindGridView();
        }

        // Base URL for editing a row. It ends in "id=" so that a row key can be appended, and it
        // keeps the option so the details page opens in the same area.
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "TimeZoneScheduleDetails.aspx?option=" + option + "&id=";
    }

    private void GetData()
    {
        TimeZoneList = TimeTrackLogic.Logic.CrudService.GetAll<TimeZoneDto>().OrderBy(x => x.Name).ToList();
        BindGridView();
    }

    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resources.WeeklySchedule;

        if (option == "1")
        {
            UpdateBreadcrumbText(Resources.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsWeeklySchedule");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(Resources.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportWeeklySchedule");
        }
        else
        {
            UpdateBreadcrumbText(Resources.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "WeeklySchedule");
        }

        ButtonNew.Text = Resources.New;

        ConfigureGridResources(ASPxGridView1);
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = TimeZoneList;
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // Cancelling stops the grid from deleting through its own data source. The delete goes
        // through CrudService below, and the outcome is passed to the client in the cpAlertIcon
        // and cpAlertMessage properties.
        e.Cancel = true;

        try
        {
            Guid id;
            if (Guid.TryParse(e.Keys["IdTimeZones"].ToString(), out id))
            {
                TimeTrackLogic.Logic.CrudService.Delete<TimeZoneDto>(id);
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.SuccessfullyDeleted;
                // Reloads from the store so the deleted row drops out of the session list and the
                // grid.
                GetData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.ErrorDeleting;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete: " + ex.Message, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.ErrorDeleting;
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/AccessControl/TimeZoneScheduleDetails.aspx?option=" + option);
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The key is cast straight to Guid, and only a row still present in the session list is
        // saved.
        Guid id = (Guid)e.Keys["IdTimeZones"];

        var existing = TimeZoneList.FirstOrDefault(x => x.IdTimeZones == id);
        if (existing != null)
        {
            existing.Name = e.NewValues["Name"].ToString();
            existing.Active = Conversions.GetBool(e.NewValues["Active"], true);
            TimeTrackLogic.Logic.CrudService.Update(existing);
        }

        // The grid's own update is cancelled and the editor closed, then the list is reloaded from
        // the store so the grid shows the saved values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        GetData();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Name and Active must both be filled before the grid goes on to RowUpdating.
        ValidateRequiredFields(sender as ASPxGridView, e, new string[] { "Name", "Active" });
    }
}
