/*
 * Shows the alarm list in a DevExpress grid to users with the buzzer read function. The rows are
 * kept in session, so postbacks and callbacks rebind without a new query. The first request audits
 * the view, loads all alarms sorted by name and hides the New button when the create function is
 * missing. Edit and delete handlers cancel the grid's own operation, write through CrudService and
 * then reload the session list.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

public partial class AlarmList : BasePageExtended
{

    #region Session I/O


    /// <summary>
    /// Session copy of the alarms. LoadInitData fills it and BindGridView reads it, so it must be
    /// set before any postback binding.
    /// </summary>
    public List<AlarmDto> AlarmDtoList
    {
        get { return GetSessionValue<List<AlarmDto>>("AlarmDtoList"); }
        set { SetSessionValue("AlarmDtoList", value); }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            // Without the read function the method returns before the grid is labelled or bound.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerRead))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Buzzer", "");
                LoadInitData();

                if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerCreate))
                {
                    ButtonNew.Visible = false;
                }

            }
            else
            {
                // Postbacks and callbacks rebind from the session list rather than querying again,
                // so the grid keeps the rows loaded last.
                BindGridView();
            }

            // Set on every request so the client always has the edit page prefix, which ends with
            // the idAlarm query parameter.
            ASPxGridView1.JSProperties["cpEditRedirectUrl"] = ("AlarmDetails.aspx?idAlarm=");

        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AlarmDtoList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Settings, Resources.Localization.Resx.Buzzer);
        SetActiveMenuItems("ParentSettings", "Buzzer");

        ConfigureGridResources(ASPxGridView1, AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerUpdate, AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerDelete);


        PageHeaderLabel.Text = Resx.Buzzer;
        ButtonNew.Text = Resx.New;

    }


    private void LoadInitData()
    {

        AlarmDtoList = TimeTrackLogic.Logic.CrudService.GetAll<AlarmDto>()
            .OrderBy(x => x.Name).ToList();

        BindGridView();
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Configurations/AlarmDetails.aspx");
    }
    //Metodo de update e delete na lista
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {

        // Cancelling keeps the grid from deleting from its data source itself, so the row is
        // removed only through CrudService. A key that does not parse as a Guid leaves the grid
        // unchanged and sets no alert.
        e.Cancel = true;
        if (Guid.TryParse(e.Keys["IdAlarm"].ToString(), out Guid key))
        {
            var isDeleted = TimeTrackLogic.Logic.CrudService.Delete<AlarmDto>(key);
            if (isDeleted)
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.AlarmSuccessfullyDeleted;
                // Only a successful delete reloads, so on failure the session list still holds the
                // row.
                LoadInitData();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ErrorDeletingAlarm;
            }
        }
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The key is cast straight to Guid, so the grid's key field must hold Guid values.
        var id = (Guid)e.Keys["IdAlarm"];
        var alarmDto = TimeTrackLogic.Logic.CrudService.Get<AlarmDto>(id);

        if (alarmDto != null)
        {
            // Name is always overwritten. The fields below change only when the grid sent a
            // non-null value for them.
            alarmDto.Name = e.NewValues["Name"].ToString();

            if (e.NewValues["TimeDateTime"] != null)
                alarmDto.TimeDateTime = e.NewValues["TimeDateTime"].GetDateTime();

            // Active and Repeat are stored as 1 or 0, so true becomes 1 and anything else becomes
            // 0, while AllDevices keeps the bool.
            if (e.NewValues["Active"] != null)
                alarmDto.Active = (e.NewValues["Active"].GetBool() == true ? 1 : 0);

            if (e.NewValues["Repeat"] != null)
                alarmDto.Repeat = (e.NewValues["Repeat"].GetBool() == true ? 1 : 0);

            if (e.NewValues["AllDevices"] != null)
                alarmDto.AllDevices = e.NewValues["AllDevices"].GetBool();

            if (e.NewValues["SecondsToPlay"] != null)
                alarmDto.SecondsToPlay = e.NewValues["SecondsToPlay"].GetInt();


            TimeTrackLogic.Logic.CrudService.Update<AlarmDto>(alarmDto);
        }

        // The update is already saved, so the grid's own update is cancelled, the editor is closed
        // and the list is reloaded to show the stored values.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadInitData();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        BasePageExtended.ValidateRequiredFields((ASPxGridView)sender, e, new[] { "Name" });
    }
}
