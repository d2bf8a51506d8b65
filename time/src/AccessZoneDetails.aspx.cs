/*
 * Shows and saves one access zone: its name, code, description, schedule, capacity, two relay
 * controls and the devices linked to it. Page_Load reads the "option" query value first, because
 * it picks both the rights check and the menu and breadcrumb that loadLanguageResources sets. On
 * the first plain request it fills the lists with LoadInitialData and, when an "id" is given,
 * loads the zone and passes it to BindDetails. LoadInitialData must run before BindDetails, since
 * combo values and device selections can only match items that are already bound. ButtonSave_Click
 * copies the controls onto a new or fetched DTO, saves it, and then brings the zone's device links
 * in line with the list box selection.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain;
using track.domain.Entities;

public partial class AccessZoneDetails : BasePageExtended
{
    /// <summary>
    /// Section selector taken from the query string: "1" and "2" pick two modules, and any other
    /// value or no value falls back to "0". Page_Load sets it on every request before anything
    /// reads it.
    /// </summary>
    private string option;

    protected void Page_Load(object sender, EventArgs e)

    {
        option = Request.QueryString["option"] != null ? Request.QueryString["option"].ToString() : "0";

        // Each option maps to its own function id and licence flag. For example, option=2 checks
        // the sport function and requires ModuleSport, and a missing licence object counts as not
        // licensed. Any other option needs no module licence.
        Guid idFunction = option == "1" ? AppIdentifiers.idFunctionsPortalAccessVisitorAccessZone : option == "2" ? AppIdentifiers.idFunctionsPortalAccessSportAccessZone : AppIdentifiers.idFunctionsPortalAccessAccessControlAccessZone;
        bool licence = option == "1" ? TimeTrackLogic?.fLicence?.ModuleVisitors ?? false : option == "2" ? TimeTrackLogic?.fLicence?.ModuleSport ?? false : true;

        // When the user lacks the function right or the module licence, the page stops here and
        // nothing is loaded.
        if (!ValidateUserAccess(idFunction, licence))
        {
            return;
        }

        loadLanguageResources();

        // Data is loaded only on the first plain request, so the values posted back by the user
        // are not replaced by stored ones on postbacks and callbacks.
        if (!IsCallback && !IsPostBack)
        {
            // No id in the query string means a new zone, and the form stays empty apart from the
            // bound lists.
            Boolean isNew = Request.QueryString["id"] == null;

            AddViewPageAudit("AccessZone", "");

            LoadInitialData();

            if (!isNew)
            {
                // An id that is not a valid GUID gets a warning and the same redirect to the list
                // as an id with no stored zone.
                if (Guid.TryParse(Request.QueryString["id"], out var accessZoneId))
                {
                    var AccessZoneDetailsDto = TimeTrackLogic.Logic.CrudService.Get<AccessZoneDto>(accessZoneId);

                    if (AccessZoneDetailsDto == null)
                    {
                        ShowAlertBox(track.resources.Resources.Localization.Resx.AccessZone + " " + track.resources.Resources.Localization.Resx.NotFoundM, "Warning", "AccessZoneList.aspx");
                        return;
                    }

                    BindDetails(AccessZoneDetailsDto);
                }
                else
                {
                    ShowAlertBox(track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "AccessZoneList.aspx");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Binds every list the form offers. The device list box is reached by FindControl inside the
    /// drop-down edit's template, and both it and the relay device combos use
    /// DeviceEnabledWithoutSystemList. The schedule combo holds only active time zones, sorted by
    /// name.
    /// </summary>
    private void LoadInitialData()
    {
        // Load devices
        ASPxListBox deviceListBox = (ASPxListBox)ASPxDropDownEditDevices.FindControl("listBoxDevices");
        deviceListBox.Items.Clear();
        deviceListBox.DataSource = EmployeeDetails.DeviceEnabledWithoutSystemList;
        deviceListBox.DataBind();

        // Load time zones
        ASPxComboBoxSchedule.DataSource = CrudService.GetAll<TimeZoneDto>().Where(x => x.Active).OrderBy(x => x.Name).ToList();
        ASPxComboBoxSchedule.DataBind();

        // Load devices for relay control
        ASPxComboBoxDevicesRelayControl.DataSource = EmployeeDetails.DeviceEnabledWithoutSystemList;
        ASPxComboBoxDevicesRelayControl.DataBind();

        ASPxComboBoxDevicesRelayControl2.DataSource = EmployeeDetails.DeviceEnabledWithoutSystemList;
        ASPxComboBoxDevicesRelayControl2.DataBind();

        // Load relay numbers
        var relayNumbers = new List<track.domain.Entities.GenericDto>
        {
            new track.domain.Entities.GenericDto { Number = 1, Name = track.resources.Resources.Localization.Resx.Relay + " 1" },
            new track.domain.Entities.GenericDto { Number = 2, Name = track.resources.Resources.Localization.Resx.Relay + " 2" },
            new track.domain.Entities.GenericDto { Number = 3, Name = track.resources.Resources.Localization.Resx.Relay + " 3" },
            new track.domain.Entities.GenericDto { Number = 4, Name = track.resources.Resources.Localization.Resx.Relay + " 4" }
        };

        // The relay list is fixed at four entries, and their Number 1 to 4 is the value stored as
        // RelayNumber or RelayNumber2. Both relay combos are bound to the same list object.
        ASPxComboBoxRelayNumber.DataSource = relayNumbers;
        ASPxComboBoxRelayNumber.DataBind();

        ASPxComboBoxRelayNumber2.DataSource = relayNumbers;
        ASPxComboBoxRelayNumber2.DataBind();
    }

    /// <summary>
    /// Uses the same three-way split on option as Page_Load to set the header, breadcrumb and
    /// active menu, then localizes the button and label texts.
    /// </summary>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text =  track.resources.Resources.Localization.Resx.AccessZone;

        if (option == "1")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Visitors, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentVisitors", "VisitorsAccessZone");
        }
        else if (option == "2")
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.Sport, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentSport", "SportAccessZone");
        }
        else
        {
            UpdateBreadcrumbText(track.resources.Resources.Localization.Resx.AccessManagement, PageHeaderLabel.Text);
            SetActiveMenuItems("ParentAccessControl", "AccessZone");
        }

        ButtonBack.Text = track.resources.Resources.Localization.Resx.Back;
        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ASPxLabelName.Text = track.resources.Resources.Localization.Resx.Name;
    }

    /// <summary>
    /// Copies the stored zone onto the controls, then selects the zone's linked devices in the list
    /// box.
    /// </summary>
    private void BindDetails(AccessZoneDto AccessZoneDetailsDto)
    {
        ASPxTextBoxName.Text = AccessZoneDetailsDto.Name;
        ASPxTextBoxCode.Text = AccessZoneDetailsDto.Code;
        ASPxTextBoxDescription.Text = AccessZoneDetailsDto.Description;
        ASPxCheckBoxEnable.Checked = AccessZoneDetailsDto.Enable;
        ASPxCheckBoxIgnoreAutomaticClose.Checked = AccessZoneDetailsDto.IgnoreAutomaticClose;
        ASPxComboBoxSchedule.Value = AccessZoneDetailsDto.IdTimeZones;
        ASPxSpinEditMaxCapacity.Value = AccessZoneDetailsDto.MaxCapacity;
        ASPxComboBoxDevicesRelayControl.Value = AccessZoneDetailsDto.IdDevicesRelayControl;
        ASPxComboBoxRelayNumber.Value = AccessZoneDetailsDto.RelayNumber;
        ASPxCheckBoxInverse.Checked = AccessZoneDetailsDto.Inverse;
        ASPxComboBoxDevicesRelayControl2.Value = AccessZoneDetailsDto.IdDevicesRelayControl2;
        ASPxComboBoxRelayNumber2.Value = AccessZoneDetailsDto.RelayNumber2;
        ASPxCheckBoxInverse2.Checked = AccessZoneDetailsDto.Inverse2;

        // Set selected devices
        var AccessZoneDevices = TimeTrackLogic.Logic.ZoneRepository.GetAccessZoneDeviceListDtoByAccessZone(AccessZoneDetailsDto.IdAccessZones);
        ASPxListBox deviceListBox = (ASPxListBox)ASPxDropDownEditDevices.FindControl("listBoxDevices");
        // Clears earlier selections so that only the devices now linked to the zone end up
        // selected.
        deviceListBox.UnselectAll(); // Clear any previous selections

        // Each linked device is selected by its value. A linked device id with no matching item in
        // the list is skipped without error.
        foreach (var accessZoneDevice in AccessZoneDevices)
        {
            ListEditItem item = deviceListBox.Items.FindByValue(accessZoneDevice.IdDevices);
            if (item != null)
            {
                item.Selected = true;
            }
        }
    }

    /// <summary>
    /// Only the name is required; every other field may be left empty.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.TheNameIsNotFilled, "Warning");
            return;
        }

        // Whether the zone is new is decided again from the query string, because it is not kept
        // from Page_Load.
        bool isNew = Request.QueryString["id"] == null;
        Guid AccessZoneDetailsID = isNew ? Guid.Empty : Guid.Parse(Request.QueryString["id"]);

        var accessZoneDto = isNew
                        ? new AccessZoneDto()
                        : TimeTrackLogic.Logic.CrudService.Get<AccessZoneDto>(AccessZoneDetailsID);

        accessZoneDto.Name = ASPxTextBoxName.Text;
        accessZoneDto.Code = ASPxTextBoxCode.Text;
        accessZoneDto.Description = ASPxTextBoxDescription.Text;
        accessZoneDto.Enable = ASPxCheckBoxEnable.Checked;
        accessZoneDto.IgnoreAutomaticClose = ASPxCheckBoxIgnoreAutomaticClose.Checked;
        // Empty combos and an empty spin edit are stored as Guid.Empty or 0. For example, no
        // schedule picked gives IdTimeZones = Guid.Empty, and no relay picked gives RelayNumber =
        // 0.
        accessZoneDto.IdTimeZones = ASPxComboBoxSchedule.Value != null ? Guid.Parse(ASPxComboBoxSchedule.Value.ToString()) : Guid.Empty;
        accessZoneDto.MaxCapacity = ASPxSpinEditMaxCapacity.Value != null ? Convert.ToInt32(ASPxSpinEditMaxCapacity.Value) : 0;
        accessZoneDto.IdDevicesRelayControl = ASPxComboBoxDevicesRelayControl.Value != null ? Guid.Parse(ASPxComboBoxDevicesRelayControl.Value.ToString()) : Guid.Empty;
        accessZoneDto.RelayNumber = ASPxComboBoxRelayNumber.Value != null ? Convert.ToInt32(ASPxComboBoxRelayNumber.Value) : 0;
        accessZoneDto.Inverse = ASPxCheckBoxInverse.Checked;
        accessZoneDto.IdDevicesRelayControl2 = ASPxComboBoxDevicesRelayControl2.Value != null ? Guid.Parse(ASPxComboBoxDevicesRelayControl2.Value.ToString()) : Guid.Empty;
        accessZoneDto.RelayNumber2 = ASPxComboBoxRelayNumber2.Value != null ? Convert.ToInt32(ASPxComboBoxRelayNumber2.Value) : 0;
        accessZoneDto.Inverse2 = ASPxCheckBoxInverse2.Checked;

        // Device links are changed only after the zone itself was saved; if the save fails, they
        // stay as they were.
        bool success = isNew
                        ? TimeTrackLogic.Logic.CrudService.Add(accessZoneDto)
                        : TimeTrackLogic.Logic.CrudService.Update(accessZoneDto);

        // The link steps below use accessZoneDto.IdAccessZones, so for a new zone that id must
        // already be set when Add returns.
        if (success)
        {

            // Update AccessZone Devices
            var selectedIds = ((ASPxListBox)ASPxDropDownEditDevices.FindControl("listBoxDevices"))
                              .SelectedValues
                              .Cast<object>()
                              .Select(x => Guid.Parse(x.ToString()))
                              .ToList();

            // Obtener los dispositivos actuales de la zona, si no es nueva
            var currentDeviceList = isNew
                ? new List<AccessZoneDeviceDto>()
                : TimeTrackLogic.Logic.ZoneRepository.GetAccessZoneDeviceListDtoByAccessZone(accessZoneDto.IdAccessZones);

            // IDs actuales en la base
            var currentIds = new HashSet<Guid>(currentDeviceList.Select(d => d.IdDevices));

            // IDs que están seleccionados pero no están en la base → hay que agregarlos
            var devicesToAdd = selectedIds.Except(currentIds).ToList();

            // IDs que están en la base pero no están en lo seleccionado → hay que eliminarlos
            var devicesToDelete = currentDeviceList.Where(d => !selectedIds.Contains(d.IdDevices)).ToList();

            // Eliminar los que ya no están seleccionados
            foreach (var device in devicesToDelete)
            {
                // Links are deleted by their own IdAccessZonesDevices, not by device id. For
                // example, with {A, B} stored and {B, C} selected, the A link is deleted, C is
                // added, and B is left untouched.
                TimeTrackLogic.Logic.CrudService.Delete<AccessZoneDeviceDto>(device.IdAccessZonesDevices);
            }

            // Agregar los nuevos dispositivos
            foreach (var id in devicesToAdd)
            {
                // Each new link carries only the device id and the zone id.
                TimeTrackLogic.Logic.CrudService.Add<AccessZoneDeviceDto>(new AccessZoneDeviceDto
                {
                    IdDevices = id,
                    IdAccessZones = accessZoneDto.IdAccessZones
                });
            }

            // The success alert sends the user back to AccessZoneList.aspx. The error alert below
            // names no target, so the form stays open for another try.
            ShowAlertBox(
                              isNew
                                  ? track.resources.Resources.Localization.Resx.SuccessfullyAdded
                                  : track.resources.Resources.Localization.Resx.UpdateSuccessfullyM,
                              "Success", "AccessZoneList.aspx");
        }
        else
        {
           ShowAlertBox(
                      isNew
                          ? track.resources.Resources.Localization.Resx.ErrorAddingData
                          : track.resources.Resources.Localization.Resx.ErrorUpdatingData
                      ,"Error");
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves the page without saving anything on the form.
        this.Page.Response.Redirect("AccessZoneList.aspx");
    }
}
