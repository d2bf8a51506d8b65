/*
 * Serves a page that creates or edits one device record: with no idDevice query parameter it
 * creates, otherwise it edits the device with that id taken from Logic.EmployeeDetails.DeviceList.
 * On the first request it checks read access and then create or update access, sets the captions,
 * binds the brand combo box and, when editing, copies the device into the form. Picking a brand
 * rebuilds the model list from Logic.AuxiliarTables.DeviceTypeModels and keeps it in session, so
 * every later request can rebind the model combo box before its value is read. Saving validates
 * the form, writes the fields onto a device object, derives the device type from the chosen model
 * and stores the device through Logic.CrudService. On success it updates the cached lists, and
 * when an edit is rejected or fails it restores the edited object.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;


public partial class DeviceDetails : BasePageExtended
{
    /// <summary>
    /// Stored in session through the base page's GetSessionValue and SetSessionValue under the key
    /// "IdDevicesType", so a value set in one request is read back in later requests of the same
    /// session rather than living only for one page instance.
    /// </summary>
    public string IdDevicesType
    {
        get { return GetSessionValue<string>("IdDevicesType"); }
        set { SetSessionValue("IdDevicesType", value); }
    }

    /// <summary>
    /// Holds the models offered for the current brand. It is kept in session because
    /// BindComboBoxModel runs only on the first load and on brand changes, while Page_Load rebinds
    /// the model combo box from this list on every request. It is null until a brand has been
    /// bound, and it is set back to null when the brand selection is cleared.
    /// </summary>
    public List<DeviceTypeModelDto> ModelList
    {
        get { return GetSessionValue<List<DeviceTypeModelDto>>("ModelList"); }
        set { SetSessionValue("ModelList", value); }
    }

    /// <summary>
    /// Runs the read-access check on every request. The create or update check and the form setup
    /// run only on the first GET, and the model rebinding runs on every request. All of this sits
    /// inside one try block whose catch logs the exception and swallows it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Returning here skips both the first-load setup and the model rebinding further down.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesRead))
                return;

            // A request that is neither a callback nor a postback is the first request for the
            // page, so only then is the form filled. Later requests keep the values the user
            // posted instead of reloading them from the device.
            if (!IsCallback && !IsPostBack)
            {
                // Create mode is chosen only by the absence of idDevice. A query string of
                // "?idDevice=" with an empty value, or with a malformed id, still means edit mode
                // and ends at the invalid-id alert below.
                bool Create = (Request.QueryString["idDevice"] == null);
                // Because && binds tighter than ||, this reads as (no create right and creating)
                // or (no update right and editing). A user with only the create right can add
                // devices but can't open an existing one, and a user with only the update right
                // can edit but can't create.
                if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesCreate) && Create || !Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesUpdate) && !Create)
                {
                    ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
                    return;
                }
                else
                {
                    // Captions, the audit entry and the brand list are prepared only on this first
                    // load. The brand combo box must be bound by loadData before BindDetails sets
                    // its value, otherwise the stored brand Guid would find no item to select.
                    loadLanguageResources();

                    // Records one page-view audit entry under "Devices" per first load; postbacks
                    // from the Save button don't add another.
                    AddViewPageAudit("Devices", "");
                    loadData();

                    if (!Create)
                    {
                        Guid idDevice;
                        // TryParse keeps a malformed id from throwing. A well-formed id that
                        // matches no cached device gives null, which BindDetails ignores, so the
                        // form then stays empty although the page is in edit mode.
                        if (Guid.TryParse(Request.QueryString["idDevice"], out idDevice))
                        {
                            // The lookup uses only the device list cached on
                            // Logic.EmployeeDetails, so an id that list doesn't contain can't be
                            // opened here.
                            DeviceDto device = Logic.EmployeeDetails.DeviceList.Where(x => x.IdDevices == idDevice).FirstOrDefault();
                            BindDetails(device);
                        }
                        else
                        {
                            // A malformed id gets an alert that points back to DeviceList.aspx,
                            // and the handler returns before the model rebinding below.
                            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "DeviceList.aspx");
                            return;
                        }
                    }
                }
            }

            // Runs on every request, including postbacks and callbacks in which BindComboBoxModel
            // isn't called. This gives the model combo box its items again before ButtonAdd_Click
            // reads its SelectedItem or the brand handler replaces them. When ModelList is null
            // the combo box is left unbound.
            if (ModelList != null)
            {
                ASPxComboBoxModel.DataSource = ModelList;
                ASPxComboBoxModel.DataBind();
            }

        }
        catch (Exception ex)
        {
            // Any exception from the steps above is logged with its message and swallowed, and the
            // page goes on rendering in whatever state it had reached.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Gives each cached brand its logo path, binds the brand combo box to the cached brand table,
    /// and then hides the fleet fields when BrandConfig is true. The ImageUrl values are written
    /// onto the objects in Logic.AuxiliarTables.DeviceTypeBrands themselves, so the change is
    /// visible to any other code that reads that shared table.
    /// </summary>
    private void loadData()
    {
        // Each brand is compared with the seven checked brand identifiers in turn and stops at its
        // first match. A brand that matches none keeps whatever ImageUrl it already had.
        foreach (var r in Logic.AuxiliarTables.DeviceTypeBrands)
        {
            if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandAnviz)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/anviz.png";
                continue;
            }
            else if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandHikivision)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/hikivision.png";
                continue;
            }
            else if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandKimaldi)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/kimaldi.png";
                continue;
            }
            else if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandOthers)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/outros.png";
                continue;
            }
            else if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandSuprema)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/suprema.png";
                continue;
            }
            else if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandVirdi)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/virdi.png";
                continue;
            }
            else if (r.IdDevicesTypeBrand == AppIdentifiers.idDevicesTypeBrandZK)
            {
                r.ImageUrl = "~/Content/images/png/Devices/brand/zkteco.png";
                continue;
            }
        }

        // Item values are the brand Guids. Setting ValueType to Guid is what lets ButtonAdd_Click
        // cast ASPxComboBoxBrand.Value straight to Guid, and it lets BindDetails match a stored
        // IdDevicesTypeBrand to an item.
        ASPxComboBoxBrand.ValueField = "IdDevicesTypeBrand";
        ASPxComboBoxBrand.TextField = "Name";
        ASPxComboBoxBrand.ImageUrlField = "ImageUrl";
        ASPxComboBoxBrand.ValueType = typeof(Guid);
        // The data source is the shared cached table itself, so the brand objects just given their
        // ImageUrl are bound without being copied.
        ASPxComboBoxBrand.DataSource = Logic.AuxiliarTables.DeviceTypeBrands;
        ASPxComboBoxBrand.DataBind();

        // When BrandConfig is true, the four fleet text boxes, their labels and the fleet check
        // box are hidden. BindDetails and ButtonAdd_Click still read and write those controls, so
        // the fleet fields are saved from whatever the hidden controls hold.
        if (BrandConfig)
        {
            ASPxLabelfleetURL.Visible = false;
            ASPxTextBoxfleetURL.Visible = false;

            ASPxLabelfleetU.Visible = false;
            ASPxTextBoxfleetU.Visible = false;

            ASPxLabelfleetP.Visible = false;
            ASPxTextBoxfleetP.Visible = false;

            ASPxLabelfleetImei.Visible = false;
            ASPxTextBoxfleetImei.Visible = false;

            ASPxCheckBoxfleetActive.Visible = false;
        }
    }

    /// <summary>
    /// Copies a device's stored fields into the form controls, and a null device leaves the form as
    /// it was. It expects loadData to have bound the brand combo box first, because the model list
    /// is built only when the stored brand is found among those items.
    /// </summary>
    private void BindDetails(DeviceDto device)
    {
        if (device != null)
        {
            ASPxTextBoxName.Text = device.Name;
            ASPxTextBoxLocation.Text = device.Location;
            // Number and Port are shown through ToString, so a stored value of 0 appears as "0".
            // The range checks in ButtonAdd_Click reject that value when the form is saved
            // unchanged.
            ASPxTextBoxNumber.Text = device.Number.ToString();
            ASPxCheckBoxEnable.Checked = device.Enable;
            ASPxCheckBoxTimeDevice.Checked = device.IsTimeDevice;
            ASPxCheckBoxAccessDevice.Checked = device.IsAccessDevice;

            // Setting the brand first and then checking SelectedItem shows whether the stored
            // brand Guid matches a bound item. Only then are that brand's models loaded and the
            // model value set, because the model value can't find an item until BindComboBoxModel
            // has bound the list. A null or unknown brand leaves the model combo box empty.
            ASPxComboBoxBrand.Value = device.IdDevicesTypeBrand;
            if (ASPxComboBoxBrand.SelectedItem != null)
            {
                // SelectedItem being non-null means the brand value matched an item, so the
                // nullable IdDevicesTypeBrand has a value at this point.
                BindComboBoxModel(device.IdDevicesTypeBrand.Value);
                ASPxComboBoxModel.Value = device.IdDevicesTypeModel;
            }
            ASPxTextBoxIP.Text = device.IpAddress;
            ASPxTextBoxPort.Text = device.Port.ToString();
            ASPxTextBoxSerialNumber.Text = device.SerialNumber;
            ASPxTextBoxL.Text = device.CommunicationLogin;
            ASPxTextBoxCommunicationPassword.Text = device.CommunicationPassword;
            ASPxCheckBoxADMS.Checked = device.IsAdms;
            // The two integer mode fields map to check boxes that are checked only when the value
            // is exactly 1. Any other value, such as 2, shows as unchecked and is saved back as 0.
            ASPxCheckBoxClientMode.Checked = device.AnvizMode == 1;
            ASPxCheckBoxServerMode.Checked = device.SupremaMode == 1;
            ASPxCheckBoxImportFP.Checked = device.ImportFingerPrints;
            ASPxCheckBoxImportFaces.Checked = device.ImportFaces;
            ASPxCheckBoxDeleteMovimentsAfterImport.Checked = device.DeleteMovimentsAfterImport;

            ASPxCheckBoxfleetActive.Checked = device.FleetActive;

            ASPxSpinEditTimezone.Value = device.DeviceTimeZone;
            ASPxSpinEditValueAddInSummerTime.Value = device.ValueAddInSummerTime;
            ASPxSpinEdittimezonePushDevices.Value = device.TimezonePushDevices;

            ASPxCheckBoxTimeAndAccessMovementDefinedInDevice.Checked = device.TimeAndAccessMovementDefinedInDevice;
            ASPxCheckBoxExclusiveTaskDevice.Checked = device.ExclusiveTaskDevice;
            ASPxTextBoxfleetURL.Text =  device.FleetURL;
            ASPxTextBoxfleetU.Text = device.FleetUsername;
            ASPxTextBoxfleetP.Text =  device.FleetPassword;
            ASPxTextBoxfleetImei.Text =  device.FleetImei;
        }
    }

    /// <summary>
    /// Fills the breadcrumb, the active menu items, the header and the label and check-box captions
    /// from the localized Resx strings. Each label prefixed with "*" belongs to a field that
    /// ButtonAdd_Click requires.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.Devices);

        SetActiveMenuItems("ParentDevices", "Devices");
        PageHeaderLabel.Text = Resx.Devices;
        ButtonSave.Text = Resx.Save;
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ASPxLabelLocation.Text = Resx.Localization + ":";
        ASPxLabelNumber.Text = "*" + Resx.Number + ":";
        ASPxCheckBoxEnable.Text = Resx.ActiveM;
        ASPxCheckBoxTimeDevice.Text = Resx.AssiduityDevice;
        ASPxCheckBoxAccessDevice.Text = Resx.AccessDevice;
        ButtonBack.Text = Resx.Back;

        ASPxLabelDeviceBrand.Text = "*" + Resx.DeviceBrand + ":";

        ASPxLabelDeviceModel.Text = "*" + Resx.DeviceModel + ":";
        ASPxLabelPort.Text = "*" + Resx.Port + ":";
        ASPxLabelSerialNumber.Text = "*" + Resx.SerialNumber + ":";
        ASPxLabelCommunicationPassword.Text = Resx.PasswordCommunication + ":";
        ASPxCheckBoxClientMode.Text = Resx.ClientMode;
        ASPxCheckBoxServerMode.Text = Resx.ServerMode;
        ASPxCheckBoxImportFP.Text = Resx.ImportFingerprints;
        ASPxCheckBoxImportFaces.Text = Resx.ImportFaces;
        ASPxCheckBoxDeleteMovimentsAfterImport.Text = Resx.DeleteDeviceMovesAfterEachImport;
        ASPxCheckBoxTimeAndAccessMovementDefinedInDevice.Text = Resx.MovementClassificationDefinedInTheDevice;
        ASPxCheckBoxExclusiveTaskDevice.Text = Resx.ExclusiveTaskDevice;
        // Indexes the first two columns of the model combo box directly, so that combo box must
        // define at least two columns. Otherwise this throws, and Page_Load's catch logs it after
        // the captions set so far.
        ASPxComboBoxModel.Columns[0].Caption = Resx.Reference;
        ASPxComboBoxModel.Columns[1].Caption = Resx.Name;
    }

    /// <summary>
    /// Saves the form as a new device or as changes to the edited one. Validation runs first and
    /// returns after the first failure with a single alert. Then the rights check is repeated, the
    /// fields are copied onto the target object and the type is derived from the model. Only after
    /// that are Port and Number range-checked, before the CrudService call.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // The seven presence checks run in a fixed order: name, IP, port, number, serial number,
        // brand and model, and only the first failing one is reported. CompareTo(String.Empty) ==
        // 0 is true only for an exactly empty string, so a value made of spaces passes. Location,
        // login and password are optional.
        if (ASPxTextBoxName.Text.CompareTo(String.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }
        if (ASPxTextBoxIP.Text.CompareTo(String.Empty) == 0)
        {
            ShowAlertBox(Resx.YouHaveToFillInTheIp, "Warning");
            return;
        }
        if (ASPxTextBoxPort.Text.CompareTo(String.Empty) == 0)
        {
            ShowAlertBox(Resx.YouHaveToFillInThePort, "Warning");
            return;
        }
        if (ASPxTextBoxNumber.Text.CompareTo(String.Empty) == 0)
        {
            ShowAlertBox(Resx.YouHaveToFillInTheNumber, "Warning");
            return;
        }
        if (ASPxTextBoxSerialNumber.Text.CompareTo(String.Empty) == 0)
        {
            ShowAlertBox(Resx.YouHaveToFillInTheSerialNumber, "Warning");
            return;
        }
        // Brand and model must resolve to bound items. The model combo box has items only when
        // ModelList was rebound in Page_Load, so the model check also fails when the session no
        // longer holds ModelList.
        if (ASPxComboBoxBrand.SelectedItem == null)
        {
            ShowAlertBox(Resx.YouHaveToFillInTheDeviceBrand, "Warning");
            return;
        }
        if (ASPxComboBoxModel.SelectedItem == null)
        {
            ShowAlertBox(Resx.YouHaveToFillInTheDeviceModel, "Warning");
            return;
        }

        // The rights check from Page_Load is repeated because a postback reaches this handler
        // without running the first-load block. A denied save gets the same alert and home URL as
        // a denied page load.
        bool Create = (Request.QueryString["idDevice"] == null);
        if (!Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesCreate) && Create || !Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsDevicesUpdate) && !Create)
        {
            ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", Logic.EmployeeDetails.HomeUrl);
            return;
        }

        // In edit mode this is the same object held in Logic.EmployeeDetails.DeviceList, so every
        // assignment below changes the cache at once. Guid.Parse throws on a malformed idDevice
        // instead of reaching the null check. A well-formed id with no cached device gives null
        // and the invalid-id alert.
        DeviceDto device = Create ? new DeviceDto() : Logic.EmployeeDetails.DeviceList.Where(x => x.IdDevices == Guid.Parse(Request.QueryString["idDevice"].ToString())).FirstOrDefault();
        if (device == null)
        {
            ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "DeviceList.aspx");
            return;
        }
        // The snapshot is taken before any field changes. Each early return after the assignments,
        // and a failed update, copies it back, so the cached object doesn't keep values that were
        // never saved.
        DeviceDto original = new DeviceDto();
        original.UpdateFrom(device);
        device.Name = ASPxTextBoxName.Text;
        device.Location = ASPxTextBoxLocation.Text;
        // Non-numeric text becomes 0. For example, "abc" gives 0 and is then rejected by the
        // Number < 1 check, while "12" gives 12.
        device.Number = int.TryParse(ASPxTextBoxNumber.Text, out int number) ? number : 0;
        device.Enable = ASPxCheckBoxEnable.Checked;
        device.IsTimeDevice = ASPxCheckBoxTimeDevice.Checked;
        device.IsAccessDevice = ASPxCheckBoxAccessDevice.Checked;
        // Casts ASPxComboBoxBrand.Value directly. This relies on the SelectedItem check above and
        // on the Guid ValueType set in loadData.
        device.IdDevicesTypeBrand = (Guid)ASPxComboBoxBrand.Value;
        device.IpAddress = ASPxTextBoxIP.Text;
        // Port uses the same fallback as Number: "80a" fails to parse, becomes 0 and is then
        // rejected by the Port < 1 check.
        device.Port = int.TryParse(ASPxTextBoxPort.Text, out int port) ? port : 0;
        device.SerialNumber = ASPxTextBoxSerialNumber.Text;
        device.CommunicationLogin = ASPxTextBoxL.Text;
        device.CommunicationPassword = ASPxTextBoxCommunicationPassword.Text;
        device.IsAdms = ASPxCheckBoxADMS.Checked;
        // Saved as 1 when checked and as 0 otherwise, the counterpart of the == 1 test in
        // BindDetails.
        device.AnvizMode = ASPxCheckBoxClientMode.Checked ? 1 : 0;
        device.SupremaMode = ASPxCheckBoxServerMode.Checked ? 1 : 0;
        device.ImportFingerPrints = ASPxCheckBoxImportFP.Checked;
        device.ImportFaces = ASPxCheckBoxImportFaces.Checked;
        device.DeleteMovimentsAfterImport = ASPxCheckBoxDeleteMovimentsAfterImport.Checked;
        device.FleetActive = ASPxCheckBoxfleetActive.Checked;

        // Convert.ToInt32 turns a null spin value into 0, so an empty time-zone box saves as 0.
        device.DeviceTimeZone = Convert.ToInt32(ASPxSpinEditTimezone.Value);
        device.ValueAddInSummerTime = Convert.ToInt32(ASPxSpinEditValueAddInSummerTime.Value);
        device.TimezonePushDevices = Convert.ToInt32(ASPxSpinEdittimezonePushDevices.Value);
        device.TimeAndAccessMovementDefinedInDevice = ASPxCheckBoxTimeAndAccessMovementDefinedInDevice.Checked;
        device.ExclusiveTaskDevice = ASPxCheckBoxExclusiveTaskDevice.Checked;

        // Fleet values are copied even when BrandConfig has hidden their controls, so they carry
        // whatever those controls held.
        device.FleetURL = ASPxTextBoxfleetURL.Text;
        device.FleetUsername = ASPxTextBoxfleetU.Text;
        device.FleetPassword =  ASPxTextBoxfleetP.Text;
        device.FleetImei = ASPxTextBoxfleetImei.Text;

        // GetDeviceType returns AppIdentifiers.idDevicesType both for its first group of models
        // and for any model it doesn't recognise. That value is replaced here, so each such device
        // is saved with AppIdentifiers.idDevicesTypeZKiFace instead.
        device.Type = GetDeviceType();
        if (device.Type == AppIdentifiers.idDevicesType)
            device.Type = AppIdentifiers.idDevicesTypeZKiFace;

        // These conditions repeat the validation above, so both assignments always run. The brand
        // is assigned a second time, and the model is assigned only here.
        if (ASPxComboBoxBrand.SelectedItem != null)
            device.IdDevicesTypeBrand = (Guid)ASPxComboBoxBrand.Value;
        if (ASPxComboBoxModel.SelectedItem != null)
            device.IdDevicesTypeModel = (Guid)ASPxComboBoxModel.Value;

        // The range checks run only after every field has been copied onto the device object. When
        // editing, that object comes from Logic.EmployeeDetails.DeviceList, so the entry in that
        // list is restored from the copy taken before when this check returns early.
        if (device.Port < 1)
        {
            device.UpdateFrom(original);
            ShowAlertBox(Resx.ThePortHasToBeANumber, "Warning");
            return;
        }
        if (device.Number < 1)
        {
            device.UpdateFrom(original);
            ShowAlertBox(Resx.TheFieldTerminalNumberCantBeLessThan1, "Warning");
            return;
        }

        // A new device is added to both cached lists only after CrudService.Add reports success.
        // The page stays in create mode afterwards and clears only the name, IP and serial number,
        // so pressing Save again creates another device from the remaining values. When Add fails,
        // the new object is simply dropped and the form keeps every value.
        if (Create)
        {
            if (Logic.CrudService.Add<DeviceDto>(device))
            {
                Logic.EmployeeDetails.DeviceList.Add(device);
                Logic.AuxiliarTables.Devices.Add(device);
                ASPxTextBoxName.Text = "";
                ASPxTextBoxIP.Text = "";
                ASPxTextBoxSerialNumber.Text = "";
                ShowAlertBox(Resx.DeviceSuccessfullyAdded, "Success");
            }
            else
                ShowAlertBox(Resx.ErrorAddingDevice, "Error");
        }
        else
        {

            // On success the edited object is already the DeviceList entry, so only the entry in
            // AuxiliarTables.Devices with the same IdDevices is brought up to date, and only when
            // such an entry exists.
            if (Logic.CrudService.Update<DeviceDto>(device))
            {
                DeviceDto dt = Logic.AuxiliarTables.Devices.Where(d => d.IdDevices == device.IdDevices).FirstOrDefault();
                if (dt != null)
                    dt.UpdateFrom(device);

                ShowAlertBox(Resx.SuccessfullyModifiedDevice, "Success", "DeviceList.aspx");
            }
            else
            {
                // After a failed update the snapshot is copied back, so the shared DeviceList
                // entry again holds the values it had before this save.
                device.UpdateFrom(original);
                ShowAlertBox(Resx.ErrorModifiedDevice, "Error");
            }
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Response.Redirect with the default endResponse ends the current request, so nothing
        // later in this request's page lifecycle runs.
        this.Page.Response.Redirect("~/Devices/DeviceList.aspx");
    }

    /// <summary>
    /// Builds the model list for one brand and leaves out models whose DeviceType flag is true. It
    /// gives each model an image path, stores the list in session as ModelList and binds it to the
    /// model combo box. ToList makes a new list, but its items are the shared objects in
    /// Logic.AuxiliarTables.DeviceTypeModels, so the ImageUrl writes land in that table as well.
    /// </summary>
    private void BindComboBoxModel(Guid IdDevicesTypeBrand)
    {
        // A brand with no matching models produces an empty list and an empty combo box, and
        // ButtonAdd_Click then refuses to save because no model can be selected.
        ModelList = Logic.AuxiliarTables.DeviceTypeModels.Where(x => x.DeviceType == false && x.IdDevicesTypeBrand == IdDevicesTypeBrand).ToList();
        foreach (var r in ModelList)
        {
            // The chain tests each model Guid against known identifiers and stops at the first
            // match. Several models reuse another model's picture, one branch covers two
            // identifiers, and any model that matches none gets the GRFF210 picture.
            if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1200) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASFR1200.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1500) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASFR1500.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASRPEH2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASRPEH2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPFFP01) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFP01.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPFFD07) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFD07.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFP1022) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASFP1022.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMA300) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMA300.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMA500) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMA500.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASF09) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASF09.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTF1700) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTF1700.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS160) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/AS160.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS260) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/AS260.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS460) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/AS460.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC31) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASC31.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC32) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASC32.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC33) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASC33.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMB700) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMB700.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMB800) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASMB800.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTRULA06) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTRULA06.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTRULA12) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTRULA12.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLULA03) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLULA03.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10E) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACCR10E.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10M) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACCR10M.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10MW) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACCR10MW.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAC9500) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/AC9500.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAC4500) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/AC4500.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACS20R) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACS20R.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTDFP05) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTDFP05.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRSC403) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRSC403.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBCFP160) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBCFP160.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA300) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRA300.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRIN01) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRIN01.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF101) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRF101.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFA1) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFA1.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFF202) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFF202.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRZS922) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRZS922.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRS080C) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRS080C.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA300W) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRA300W.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA350) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRA350.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRD200) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRD200.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRWP01) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRWP01.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBL00) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBL00.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBLN2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBLN2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBT00) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBT00.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBTA2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBTA2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBT02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBT02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBTL2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBTL2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEP0) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEP0.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEW0) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEW0.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEW2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEW2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEP2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBEP2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBER2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GBBER2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXP00) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXP00.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXP02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXP02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXPS2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXPS2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXPD2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRXPD2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFS00) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFS00.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFS02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFS02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFL00) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFL00.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBM00) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBM00.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBMP2) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBMP2.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC500) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC500.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC510) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC510.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC200) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC200.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC210) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC210.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC220) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRAC220.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFOH02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFOH02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACPB02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACPB02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR01) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLPR01.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLPR02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR03) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTLPR03.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTPCC01) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC01.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTPCC02) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRATRBC) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRATRBC.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACAR014) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACAR014.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelNG) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACAR014.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelT58) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/T58.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBC200) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBC200.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF800) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRF800.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFF210) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFF210.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRK0100) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRK0100.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBC100) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRBC100.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFT100) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFT100.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelQMPP102 || r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelQMPP103) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/QMPP102.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelNG) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ACAR014.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelPCBoxTV) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/QMPTV1.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelSpeedFaceRFID) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFP02.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelMobile) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/mobile.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF220) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRF220.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPPFXPRO) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPPFXPRO.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelEFace10) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GREF10WE.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelTimmyteco) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPPFXPRO.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelHikvisionK1T342) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASPFFP01.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelDahua) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC07.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelUniView) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC08.png"; continue; }
            else if (r.IdDevicesTypeModel == AppIdentifiers.idDevicesTypeModelSafireSmart) { r.ImageUrl = "~/Content/Images/png/Devices/96x96/ASTPCC09.png"; continue; }
            else { r.ImageUrl = "~/Content/Images/png/Devices/96x96/GRFF210.png"; continue; }
        }


        // Uses the same binding shape as the brand combo box: Guid values with ValueType Guid, so
        // ButtonAdd_Click can cast ASPxComboBoxModel.Value and BindDetails can set a stored model
        // Guid.
        ASPxComboBoxModel.ValueField = "IdDevicesTypeModel";
        ASPxComboBoxModel.ImageUrlField = "ImageUrl";
        ASPxComboBoxModel.TextField = "Name";
        ASPxComboBoxModel.ValueType = typeof(Guid);
        ASPxComboBoxModel.DataSource = ModelList;
        ASPxComboBoxModel.DataBind();
    }

    /// <summary>
    /// Runs when the brand changes. The model list is rebuilt for the new brand, which replaces the
    /// items and so drops any model chosen for the previous brand. Clearing the brand sets
    /// ModelList to null, so Page_Load stops rebinding the old models.
    /// </summary>
    protected void ASPxComboBoxBrand_ValueChanged(object sender, EventArgs e)
    {
        // The value goes through ToString and Guid.Parse. With ValueType Guid, that string is a
        // Guid's standard form, so the parse succeeds.
        if (ASPxComboBoxBrand.SelectedItem != null && ASPxComboBoxBrand.SelectedItem.Value != null)
            BindComboBoxModel(Guid.Parse(ASPxComboBoxBrand.SelectedItem.Value.ToString()));
        else
        {
            ModelList = null;
            ASPxComboBoxModel.DataSource = null;
            ASPxComboBoxModel.DataBind();
        }
    }

    /// <summary>
    /// Maps the selected model Guid to a device-type Guid through a chain of tests in which the
    /// first matching branch wins. It dereferences ASPxComboBoxModel.SelectedItem, so a model must
    /// be selected before the call, as ButtonAdd_Click ensures.
    /// </summary>
    protected Guid GetDeviceType()
    {
        // The starting value is returned unchanged when the item's value is null or no branch
        // matches.
        Guid deviceType = AppIdentifiers.idDevicesType;

        if (ASPxComboBoxModel.SelectedItem.Value != null)
        {
            Guid idDevicesTypeModel = Guid.Parse(ASPxComboBoxModel.SelectedItem.Value.ToString());
            // The first group maps explicitly to the same default type. After the replacement in
            // ButtonAdd_Click, these models end up with the same type as unrecognised ones.
            if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1200 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1500 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASRPEH2 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLULA03 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10E || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10M || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10MW || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAC9500 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAC4500 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACS20R
            || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFOH02
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACS20R || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACS20R)
            {
                deviceType = AppIdentifiers.idDevicesType;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMA300 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTF1700) 
            {
                deviceType = AppIdentifiers.idDevicesTypeZKBioRFID;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRSC403) 
            {
                deviceType = AppIdentifiers.idDevicesTypeZKRFID;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFP1022 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASF09
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBCFP160 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRIN01
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRZS922 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRS080C
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBC200 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF800
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRK0100 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBC100
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF220)
            {
                deviceType = AppIdentifiers.idDevicesTypeZKiClock;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMB700 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMB800
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA300
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFA1 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFF202 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFF210
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPFFP01 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelSpeedFaceRFID
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPPFXPRO || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelEFace10
                )
            {
                deviceType = AppIdentifiers.idDevicesTypeZKiFace;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMA500 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS160 
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS260 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS460)
            {
                deviceType = AppIdentifiers.idDevicesTypeZKInbio;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC31 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC32 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC33)
            {
                deviceType = AppIdentifiers.idDevicesTypeZKC3;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTRULA06 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTRULA12)
            {
                deviceType = AppIdentifiers.idDevicesTypeUHF;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1200 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPFFD07 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTDFP05)
            {
                deviceType = AppIdentifiers.idDevicesTypeZkUniversal;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA300W || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA350 
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRD200 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRWP01)
            {
                deviceType = AppIdentifiers.idDevicesTypeAnviz;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBL00)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaBiolite;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBT00)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaBiostation;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEP0)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaBioEntry;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEW0)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaBioEntryW;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBT02)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaBiostation2;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFS00)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaFacestation;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXP00)
            {
                deviceType = AppIdentifiers.idDevicesTypeSupremaXPass;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBLN2 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBTA2
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBTL2 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEW2
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEP2 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBER2
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXP02 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXPS2
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXPD2 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFS02
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFL00)
            {
                deviceType = AppIdentifiers.idDevicesTypeSuprema2;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC500 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC510
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC200 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC210
                || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC220)
            {
                deviceType = AppIdentifiers.idDevicesTypeVirdi;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACPB02)
            {
                deviceType = AppIdentifiers.idDevicesTypeKimaldi;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR01 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR02 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR03)
            {
                deviceType = AppIdentifiers.idDevicesTypeLPR;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTPCC01 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTPCC02)
            {
                deviceType = AppIdentifiers.idDevicesTypeCountPeople;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRATRBC)
            {
                deviceType = AppIdentifiers.idDevicesTypeTaskDevice;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACAR014)
            {
                deviceType = AppIdentifiers.idDevicesTypeKMTronic;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelT58)
            {
                deviceType = AppIdentifiers.idDevicesTypeT58;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFT100)
            {
                deviceType = AppIdentifiers.idDevicesTypeZKPatrol;
            }  
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelQMPP102 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelQMPP103)
            {
                deviceType = AppIdentifiers.idDevicesTypeLedPanel;
            }    
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelNG)
            {
                deviceType = AppIdentifiers.idDevicesTypeNG;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelPCBoxTV)
                deviceType = AppIdentifiers.idDevicesTypePCboxTV; 
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelMobile)
                    deviceType = AppIdentifiers.idDevicesTypeMobile;
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelTimmyteco)
                deviceType = AppIdentifiers.idDevicesTypeTimmyteco;
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelHikvisionK1T342)
                deviceType = AppIdentifiers.idDevicesTypeHikvision;
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelDahua)
                deviceType = AppIdentifiers.idDevicesTypeDahua;
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelUniView)
                deviceType = AppIdentifiers.idDevicesTypeUniView;
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelSafireSmart)
                deviceType = AppIdentifiers.idDevicesTypeSafire;
        }

        // Always returns a Guid and never null. The caller decides how the default value is
        // stored.
        return deviceType;
    }
    /// <summary>
    /// Each change of the check box overwrites the port text with one of two fixed values, 8085
    /// when checked and 4370 when cleared, and replaces any port the user had typed.
    /// </summary>
    protected void ASPxCheckBoxADMS_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxADMS.Checked)
            ASPxTextBoxPort.Text = "8085";
        else
            ASPxTextBoxPort.Text = "4370";
    }
}
