/*
 * Backs a buzzer (alarm) edit page. On first load it checks the create or update right, depending
 * on whether an idAlarm query value is present, and fills the device and weekday list boxes. When
 * editing, it then loads the alarm through Logic.CrudService and copies it into the controls. On
 * save, ButtonAdd_Click checks the same rights again, reads the controls back into a new or
 * reloaded AlarmDto, and calls Add or Update. The repeat checkbox switches between a one-off date
 * and a set of repeat days, and the list boxes must be filled before saved selections are applied
 * to them.
 */
using System;
using System.Linq;
using DevExpress.Web;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Dtos.Helpers;

public partial class AlarmDetails : BasePageExtended
{
    /// <summary>
    /// Any exception during loading is caught and logged with an empty message, and the page still
    /// renders with whatever controls were already set.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
                return;
            // Setup runs only on the first request, so postbacks and callbacks keep the controls'
            // posted state instead of resetting it.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Buzzer", "");
                loadLanguageResources();
                // A missing idAlarm key means create mode. A key that is present but cannot be
                // parsed goes to the edit branch and is rejected there.
                bool add = Request.QueryString["idAlarm"] == null;
                // Create mode needs the Create function and edit mode needs the Update function,
                // so a user with only one of them can open only that mode.
                if ((!Logic.FunctionExists(track.domain.AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerCreate) && add) ||
                    (!Logic.FunctionExists(track.domain.AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerUpdate) && !add))
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                var listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox"); //Get listbox from dropdown
                // Items are cleared before binding so that rebinding never duplicates entries.
                listBoxDevices.Items.Clear();
                listBoxDevices.DataSource = Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
                listBoxDevices.DataBind();
                // New alarms default to the current date and time, and BindDetails overwrites both
                // in edit mode.
                ASPxTimeEditTime.DateTime = DateTime.Now;
                ASPxDateEditDate.Date = DateTime.Now;
                // Both list boxes are populated before BindDetails runs, so the saved selections
                // have items to match.
                GetDaysToRepeat();
                if (!add)
                {
                    var idAlarm = Request.QueryString["idAlarm"];
                    if (Guid.TryParse(idAlarm, out Guid id))
                    {
                        // A null result means no alarm has this id, and the load ends with a
                        // not-found alert that names AlarmList.aspx.
                        var tmp = Logic.CrudService.Get<AlarmDto>(id);
                        if (tmp == null)
                        {
                            ShowAlertBox(track.resources.Resources.Localization.Resx.Buzzer + " " + track.resources.Resources.Localization.Resx.NotFoundF, "Warning", "AlarmList.aspx");
                            return;
                        }
                        BindDetails(tmp);
                    }
                    else
                        ShowAlertBox(track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "AlarmList.aspx");
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }
    /// <summary>
    /// Rebinds the weekday list from WeekDayDto.GetData, selects every day and updates the dropdown
    /// text to match. Because of SelectAll, each call discards any earlier day selection.
    /// </summary>
    private void GetDaysToRepeat()
    {
        var listBoxDaysToRepeat = (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat"); //Get listbox from dropdown
        if (listBoxDaysToRepeat != null)
        {
            listBoxDaysToRepeat.Items.Clear();
            listBoxDaysToRepeat.DataSource = WeekDayDto.GetData();

            listBoxDaysToRepeat.DataBind();
            listBoxDaysToRepeat.SelectAll();
            SyncDropDownTextFromListBox(ASPxDropDownEditDaysToRepeat, "listBoxDaysToRepeat");
        }
    }
    /// <summary>
    /// Active and Repeat are stored as integers and only the value 1 checks the box, so 0 or any
    /// other number shows as unchecked. The repeat flag also decides which input is usable:
    /// repeating alarms choose days and one-off alarms choose a date.
    /// </summary>
    private void BindDetails(AlarmDto alarmDto)
    {
        ASPxTextBoxName.Text = alarmDto.Name;
        ASPxTimeEditTime.DateTime = alarmDto.TimeDateTime;
        ASPxDateEditDate.Date = alarmDto.Date;
        ASPxCheckBoxEnable.Checked = alarmDto.Active == 1;
        ASPxCheckBoxRepeat.Checked = alarmDto.Repeat == 1;
        ASPxSpinEditSecondsToPlay.Value = alarmDto.SecondsToPlay;
        ASPxSpinEditRelay.Value = alarmDto.Relay;
        ASPxCheckBoxAllDevices.Checked = alarmDto.AllDevices;

        ASPxDropDownEditDaysToRepeat.Enabled = ASPxCheckBoxRepeat.Checked;
        ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;
        SetValuesToDevExpressListBox(ASPxDropDownEditDaysToRepeat, "listBoxDaysToRepeat", alarmDto.DaysToRepeat);
        SetValuesToDevExpressListBox(ASPxDropDownEdit1, "listBox", alarmDto.DevicesIds);

    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Settings, track.resources.Resources.Localization.Resx.Buzzer);

        SetActiveMenuItems("ParentSettings", "Buzzer");
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.Buzzer;
        ASPxLabelName.Text = "*" + track.resources.Resources.Localization.Resx.Name + ":";
        ASPxCheckBoxEnable.Text = track.resources.Resources.Localization.Resx.ActiveF;
        ASPxLabelTime.Text = track.resources.Resources.Localization.Resx.Hour;
        ASPxLabel6.Text = track.resources.Resources.Localization.Resx.Date;
        ASPxCheckBoxRepeat.Text = track.resources.Resources.Localization.Resx.Repeat;
        ASPxLabelDaysToRepeat.Text = track.resources.Resources.Localization.Resx.DaysToRepeat;
        ASPxLabelRelay.Text = track.resources.Resources.Localization.Resx.Relay;
        ASPxLabelDevices.Text = track.resources.Resources.Localization.Resx.Devices;
        ASPxLabelSecondsToPlay.Text = track.resources.Resources.Localization.Resx.RingingTimeS;
        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = track.resources.Resources.Localization.Resx.Return;
    }
    /// <summary>
    /// This runs on postback, so the rights check is repeated here; the check in Page_Load runs
    /// only on the first request.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // Only an exactly empty name is rejected, so a name made of spaces passes.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }
        bool add = Request.QueryString["idAlarm"] == null;
        if ((!Logic.FunctionExists(track.domain.AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerCreate) && add) ||
            (!Logic.FunctionExists(track.domain.AppIdentifiers.idFunctionstimetrackPortalConfigurationsBuzzerUpdate) && !add))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
            return;
        }
        var id = track.domain.Helpers.Conversions.GetGuid(Request.QueryString["idAlarm"], null);

        // Edit mode reloads the stored alarm and overwrites only the form's fields, so any other
        // properties keep their saved values.
        var alarmDto = add ? new AlarmDto() : Logic.CrudService.Get<AlarmDto>(id);
        alarmDto.Name = ASPxTextBoxName.Text;
        // The trailing .Date drops the time part, because the hour comes separately from the time
        // editor.
        alarmDto.Date = ASPxDateEditDate.Date.Date;
        alarmDto.TimeDateTime = ASPxTimeEditTime.DateTime;
        alarmDto.Active = ASPxCheckBoxEnable.Checked ? 1 : 0;
        alarmDto.Repeat = ASPxCheckBoxRepeat.Checked ? 1 : 0;
        // An empty spin editor gives null, which is stored as 0; the relay value below follows the
        // same rule.
        alarmDto.SecondsToPlay =Convert.ToInt32( ASPxSpinEditSecondsToPlay.Value ?? 0);
        alarmDto.Relay = Convert.ToInt32( ASPxSpinEditRelay.Value ?? 0);
        alarmDto.AllDevices = ASPxCheckBoxAllDevices.Checked;
        // Both multi-selects are saved as single strings, with ";" passed as the separator.
        alarmDto.DaysToRepeat = GetDropDownSelectedValues(ASPxDropDownEditDaysToRepeat, "listBoxDaysToRepeat", ";");
        alarmDto.DevicesIds = GetDropDownSelectedValues(ASPxDropDownEdit1, "listBox", ";");

        // The boolean result of Add or Update chooses between the success and error messages.
        bool result = add ? Logic.CrudService.Add(alarmDto) : Logic.CrudService.Update(alarmDto);
        if (result)
        {
            ShowAlertBox(add ? track.resources.Resources.Localization.Resx.BuzzerAddedSuccessfully : track.resources.Resources.Localization.Resx.BuzzerUpdateSuccessfully, "Success", "AlarmList.aspx");
        }
        else
        {
            ShowAlertBox(add ? track.resources.Resources.Localization.Resx.ErrorAddBuzzer : track.resources.Resources.Localization.Resx.ErrorUpdateBuzzer, "Error");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/Configurations/AlarmList.aspx");
    }

    /// <summary>
    /// Turning repeat on enables the days dropdown and disables the date, and turning it off does
    /// the reverse. GetDaysToRepeat then selects every weekday again, so any days picked earlier
    /// are lost.
    /// </summary>
    protected void ASPxCheckBoxRepeat_CheckedChanged(object sender, EventArgs e)
    {
        ASPxDropDownEditDaysToRepeat.Enabled = ASPxCheckBoxRepeat.Checked;
        ASPxDateEditDate.Enabled = !ASPxCheckBoxRepeat.Checked;
        GetDaysToRepeat();
    }
}
