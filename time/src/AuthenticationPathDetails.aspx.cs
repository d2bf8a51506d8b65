/*
 * Edits one authentication path: its name, movement rule and four validation flags, plus a grid of
 * the devices on the path. Device rows are buffered in session lists while the user inserts,
 * updates or deletes them in the grid. Every grid event changes only those lists, cancels the
 * grid's own data operation and rebinds. On save, the path record is written first. After that,
 * buffered rows are added or updated according to their IsNew flag, and any ids queued for
 * deletion are removed. The grid's list boxes are filled and preselected from the same buffer.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using static track.infrastructure.logging.AppLog;
using track.resources.Resources.Localization;
using track.infrastructure.logging;

public partial class AuthenticationPathDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelMovementsRules;
    protected ASPxComboBox ASPxComboBoxMovementsRules;
    protected ASPxCheckBox ASPxCheckBoxValidateEnable;
    protected ASPxCheckBox ASPxCheckBoxValidateAptitudeExams;
    protected ASPxCheckBox ASPxCheckBoxValidateIdentityTicketDate;
    protected ASPxCheckBox ASPxCheckBoxValidateA1;
    protected Label LabelDevices;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteDevice;
    protected ASPxButton ASPxButtonDelete;
    /// <summary>
    /// Gets or sets the AuthenticationPath devices list DTO.
    /// </summary>
    /// <value>
    /// The AuthenticationPath devices list DTO.
    /// </value>
    public List<AuthenticationPathDeviceDto> AuthenticationPathDeviceListDto
    {
        // The list lives in session under its property name, so grid edits survive postbacks and
        // callbacks until the save button writes them.
        get => GetSessionValue<List<AuthenticationPathDeviceDto>>(nameof(AuthenticationPathDeviceListDto));
        set => SetSessionValue(nameof(AuthenticationPathDeviceListDto), value);
    }

    /// <summary>
    /// Holds the ids of devices that are already stored and that the user removed from the grid;
    /// the save handler deletes them only when editing an existing path.
    /// </summary>
    public List<Guid> AuthenticationPathDeviceListToDelete
    {
        get => GetSessionValue<List<Guid>>(nameof(AuthenticationPathDeviceListToDelete));
        set => SetSessionValue(nameof(AuthenticationPathDeviceListToDelete), value);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When the user lacks access to this function, the page stops here and nothing is
            // bound.
            var check = ValidateUserAccess(AppIdentifiers.idFunctionsPortalAccessAuthenticationPath);
            if (!check)
            {
                return;
            }

            // This block runs only on the first GET. LoadData resets both session lists here, so
            // unsaved edits from an earlier visit are dropped before the stored devices are
            // loaded.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("AuthenticationProcess", "");
                // A missing id query parameter means a new path; a present but unparsable id shows
                // a warning and returns before the grid is bound.
                bool newRecord = Request.QueryString["id"] == null;
                LoadLanguageResources();
                LoadData();
                if (!newRecord)
                {
                    if (Guid.TryParse(Request.QueryString["id"], out Guid id))
                    {
                        BindDetails(id);
                    }
                    else
                    {
                        ShowAlertBox(Resx.TheIdIsNotValid, "Warning", "AuthenticationPathList.aspx");
                        return;
                    }
                }

            }

            // This runs on every request, including grid callbacks, so the combo columns get their
            // data sources again each time.
            BindGridView();

        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }
    private void BindGridView()
    {
        // Devices are grouped by id before the lookup is built, because ToDictionary would throw
        // on a repeated id. For a repeated id, the first name wins.
        Dictionary<Guid, string> deviceNameById = TimeTrackLogic.Logic.EmployeeDetails.DeviceList
            .GroupBy(d => d.IdDevices)
            .ToDictionary(g => g.Key, g => g.First().Name);
        // The display fields DevicesPair and DevicesExit are rebuilt from the stored id strings on
        // each bind, so they always match the current device names.
        if (AuthenticationPathDeviceListDto != null)
        {
            foreach (var item in AuthenticationPathDeviceListDto)
            {
                item.DevicesPair = BuildNamesFromIdList(item.IdDevicesPair, deviceNameById);
                item.DevicesExit = BuildNamesFromIdList(item.IdDevicesExit, deviceNameById);
            }
        }

        var comboBoxColumn = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdDevices");
        if (comboBoxColumn != null)
        {
            comboBoxColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
        }

        var comboBoxColumnDeviceType = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "DeviceType");
        if (comboBoxColumnDeviceType != null)
        {
            comboBoxColumnDeviceType.PropertiesComboBox.DataSource = AuthenticationPathDeviceTypeDto.GetData();
        }

        var comboBoxColumnIdDevicesGranted = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdDevicesGranted");
        if (comboBoxColumnIdDevicesGranted != null)
        {
            comboBoxColumnIdDevicesGranted.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
        }

        var comboBoxColumnIdDevicesDenied = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdDevicesDenied");
        if (comboBoxColumnIdDevicesDenied != null)
        {
            comboBoxColumnIdDevicesDenied.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
        }

        var comboBoxColumnIdIdDevicesPair = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdDevicesPair");
        if (comboBoxColumnIdIdDevicesPair != null)
        {
            comboBoxColumnIdIdDevicesPair.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
        }
        ASPxGridView1.DataSource = AuthenticationPathDeviceListDto;
        ASPxGridView1.DataBind();
    }
    /// <summary>
    /// Turns a semicolon-separated id string into a semicolon-separated name string. Tokens that
    /// are not GUIDs, unknown ids and blank names are skipped. For example, "A;X;" where only A is
    /// known gives the name of A alone.
    /// </summary>
    private static string BuildNamesFromIdList(string idsSeparatedBySemicolon, IDictionary<Guid, string> deviceNameById)
    {
        // Null, empty or whitespace input gives an empty string without splitting.
        if (string.IsNullOrWhiteSpace(idsSeparatedBySemicolon))
            return string.Empty;

        var namesList = new List<string>();

        foreach (var rawId in idsSeparatedBySemicolon.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {

            if (Guid.TryParse(rawId, out Guid deviceId)
                && deviceNameById.TryGetValue(deviceId, out string deviceName)
                && !string.IsNullOrWhiteSpace(deviceName))
            {
                namesList.Add(deviceName);
            }
        }

        return string.Join(";", namesList);
    }

    /// <summary>
    /// Fills the movement rule combo before BindDetails selects a value in it, then starts both
    /// session lists empty.
    /// </summary>
    private void LoadData()
    {
        ASPxComboBoxMovementsRules.Items.Clear();
        ASPxComboBoxMovementsRules.DataSource = AuthenticationPathRuleDto.GetData();
        ASPxComboBoxMovementsRules.DataBind();
        AuthenticationPathDeviceListDto = new List<AuthenticationPathDeviceDto>();
        AuthenticationPathDeviceListToDelete = new List<Guid>();
    }
    private void BindDetails(Guid id)
    {
        // When no entity is found, the controls stay blank and the device list stays as LoadData
        // left it.
        var entity = CrudService.Get<AuthenticationPathDto>(id);
        if (entity != null)
        {
            ASPxTextBoxName.Text = entity.Name;
            // FindByValue matches the stored rule against the combo items bound in LoadData, so
            // LoadData has to run first.
            ASPxComboBoxMovementsRules.SelectedItem = ASPxComboBoxMovementsRules.Items.FindByValue(entity.MovementsRules);
            // Each flag is stored as an integer, and only the value 1 ticks its box.
            ASPxCheckBoxValidateA1.Checked = entity.ValidateA1 == 1;
            ASPxCheckBoxValidateAptitudeExams.Checked = entity.ValidateAptitudeExams == 1;
            ASPxCheckBoxValidateEnable.Checked = entity.ValidateEnable == 1;
            ASPxCheckBoxValidateIdentityTicketDate.Checked = entity.ValidateIdentityTicketDate == 1;
            // Replaces the empty session list with the devices stored for this path, looked up by
            // the idAuthenticationPath column.
            AuthenticationPathDeviceListDto = CrudService.GetByColumn<AuthenticationPathDeviceDto>(id, "idAuthenticationPath").ToList();
        }
    }
    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Devices, Resx.Devices);
        SetActiveMenuItems("ParentDevices", "AuthenticationPath");
        PageHeaderLabel.Text = Resx.Devices;
        ButtonSave.Text = Resx.Save;
        ASPxLabelName.Text = "*" + Resx.Name + ":";
        ButtonBack.Text = Resx.Back;

    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {

        // Only an exactly empty name is rejected; a name of spaces passes this check.
        if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning");
            return;
        }

        bool newRecord = Request.QueryString["id"] == null;

        // When editing, the stored record is fetched again and overwritten field by field, so any
        // fields this form does not touch keep their stored values.
        AuthenticationPathDto deviceData = newRecord ? new AuthenticationPathDto() : CrudService.Get<AuthenticationPathDto>(Guid.Parse(Request.QueryString["id"].ToString()));

        deviceData.Name = ASPxTextBoxName.Text;
        // A movement rule must be selected before the value is cast.
        if (ASPxComboBoxMovementsRules.Value == null)
        {
            ShowAlertBox("O campo '" + ASPxLabelMovementsRules.Text + "' é obrigatório.", "Warning");
            return;
        }
        // The unboxing cast needs the combo value to be a boxed int, which the null check above
        // guards only against the empty case.
        deviceData.MovementsRules = (int)ASPxComboBoxMovementsRules.Value;
        deviceData.ValidateA1 = ASPxCheckBoxValidateA1.Checked ? 1 : 0;
        deviceData.ValidateAptitudeExams = ASPxCheckBoxValidateAptitudeExams.Checked ? 1 : 0;
        deviceData.ValidateEnable = ASPxCheckBoxValidateEnable.Checked ? 1 : 0;
        deviceData.ValidateIdentityTicketDate = ASPxCheckBoxValidateIdentityTicketDate.Checked ? 1 : 0;

        if (newRecord)
        {

            // Device rows are written only after the path is added, because each one needs the
            // path's IdAuthenticationPath. The results of the device Add calls are not checked.
            if (CrudService.Add(deviceData))
            {
                ASPxTextBoxName.Text = "";
                ShowAlertBox(Resx.DeviceSuccessfullyAdded, "Success", "AuthenticationPathList.aspx");

                // Add devices
                foreach (var device in AuthenticationPathDeviceListDto)
                {
                    device.IdAuthenticationPath = deviceData.IdAuthenticationPath;
                    CrudService.Add(device);
                }
            }
            else
            {
                ShowAlertBox(Resx.ErrorAddingDevice, "Error");
                return;
            }

        }
        else
        {
            bool result = CrudService.Update(deviceData);
            if (result)
            {
                // Rows inserted during this visit carry IsNew and are added; all other rows came
                // from BindDetails and are updated in place.
                foreach (var device in AuthenticationPathDeviceListDto)
                {
                    if (device.IsNew)
                    {
                        device.IdAuthenticationPath = deviceData.IdAuthenticationPath;
                        CrudService.Add(device);
                    }
                    else
                    {
                        CrudService.Update(device);
                    }
                }
                // Delete devices
                foreach (var id in AuthenticationPathDeviceListToDelete)
                {
                    CrudService.Delete<AuthenticationPathDeviceDto>(id);
                }

                ShowAlertBox(Resx.SuccessfullyModifiedDevice, "Success", "AuthenticationPathList.aspx");
            }
            else
            {
                ShowAlertBox(Resx.ErrorModifiedDevice, "Error");

            }
        }
    }
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect(@"~/Devices/AuthenticationPathList.aspx");
    }


    /// <summary>
    /// Reads the ids picked in a list box inside the grid's edit template and returns them joined
    /// with semicolons, for example "g1;g2". It returns an empty string if the column or control is
    /// not found.
    /// </summary>
    private string GetDevicesSelected(object sender, string columnName, string listBoxName)
    {
        ASPxGridView grid = (ASPxGridView)sender;

        if (grid.Columns[columnName] is not GridViewDataColumn column)
            return string.Empty;

        if (grid.FindEditRowCellTemplateControl(column, listBoxName) is not ASPxListBox listBox)
            return string.Empty;

        // The cast requires the list box item values to be Guid, as they are when bound to
        // DeviceList in the Init handlers.
        List<Guid> selectedIds = listBox.SelectedValues.Cast<Guid>().ToList();

        return string.Join(";", selectedIds);
    }
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Builds the new row from the editor values. The pair and exit lists come from the
        // template list boxes, because they are not among the grid's NewValues.
        var newItem = new AuthenticationPathDeviceDto
        {
            IdDevices = e.NewValues["IdDevices"].ToString().GetGuid(),
            DeviceType = e.NewValues["DeviceType"].GetInt(),
            OrderPath = e.NewValues["OrderPath"].GetInt(),
            IdDevicesGranted = Convert.ToString(e.NewValues["IdDevicesGranted"]).GetGuid(),
            RelayGranted = e.NewValues["RelayGranted"].GetInt(),
            RelayGrantedExit = e.NewValues["RelayGrantedExit"].GetInt(),
            IdDevicesDenied = Convert.ToString(e.NewValues["IdDevicesDenied"]).GetGuid(),
            RelayDenied = e.NewValues["RelayDenied"].GetInt(),
            IdDevicesPair = GetDevicesSelected(sender, "DevicesPair", "ASPxListBoxDevicesPair"),
            IdDevicesExit = GetDevicesSelected(sender, "DevicesExit", "ASPxListBoxDevicesExit"),
            IsNew = true
        };
        AuthenticationPathDeviceListDto.Add(newItem);
        // Cancelling stops the grid from inserting into its own data source. CancelEdit closes the
        // edit form, and the rebind shows the row from the session list.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdAuthenticationPathDevices"];
        // Only a stored row is queued for deletion. A row added in this visit is simply dropped
        // from the buffer, since it was never written.
        if (AuthenticationPathDeviceListDto.Any(x => x.IdAuthenticationPathDevices == id && !x.IsNew))
        {
            AuthenticationPathDeviceListToDelete.Add(id);
        }
        // RemoveAll runs for both kinds of row, so the grid no longer shows it after the rebind.
        AuthenticationPathDeviceListDto.RemoveAll(x => x.IdAuthenticationPathDevices == id);

        e.Cancel = true;
        BindGridView();
    }
    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdAuthenticationPathDevices"];
        // When no buffered row has this key, nothing changes; the edit is still cancelled and the
        // grid rebinds.
        var item = AuthenticationPathDeviceListDto.FirstOrDefault(x => x.IdAuthenticationPathDevices == id);

        if (item != null)
        {
            item.IdDevices = e.NewValues["IdDevices"].ToString().GetGuid();
            item.DeviceType = e.NewValues["DeviceType"].GetInt();
            item.OrderPath = e.NewValues["OrderPath"].GetInt();
            item.IdDevicesGranted = Convert.ToString(e.NewValues["IdDevicesGranted"]).GetGuid();
            item.RelayGranted = e.NewValues["RelayGranted"].GetInt();
            item.RelayGrantedExit = e.NewValues["RelayGrantedExit"].GetInt();
            item.IdDevicesDenied = Convert.ToString(e.NewValues["IdDevicesDenied"]).GetGuid();
            item.RelayDenied = e.NewValues["RelayDenied"].GetInt();
            // The pair and exit selections are read again from the list boxes, replacing the
            // stored id strings.
            item.IdDevicesPair = GetDevicesSelected(sender, "DevicesPair", "ASPxListBoxDevicesPair");
            item.IdDevicesExit = GetDevicesSelected(sender, "DevicesExit", "ASPxListBoxDevicesExit");
        }

        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // Only device and type are required; the granted and denied devices may be left empty.
        if (e.NewValues["IdDevices"] == null)
        {
            // Setting a column error marks that editor. RowError collects one sentence per missing
            // field, and together they keep the row from being saved.
            e.Errors[ASPxGridView1.Columns["IdDevices"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridView1.Columns["IdDevices"].Caption + "' é obrigatório. ";
        }
        if (e.NewValues["DeviceType"] == null)
        {
            e.Errors[ASPxGridView1.Columns["DeviceType"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridView1.Columns["DeviceType"].Caption + "' é obrigatório. ";
        }
    }
    /// <summary>
    /// Binds the pair list box to all devices. Its DataBound handler then selects the ids stored on
    /// the row being edited.
    /// </summary>
    protected void ASPxListBoxDevicesPair_Init(object sender, EventArgs e)
    {
        var listBox = (ASPxListBox)sender;
        listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
        listBox.DataBind();
    }
    protected void ASPxButtonDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Obtém as chaves selecionadas no grid
            var selectedKeys = ASPxGridView1.GetSelectedFieldValues("IdAuthenticationPathDevices");

            if (selectedKeys.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var key in selectedKeys)
            {
                // Guid.Parse throws on a key that is not a GUID; the catch below logs it, and rows
                // removed before that point stay removed.
                Guid idToDelete = Guid.Parse(key.ToString());

                // This follows the same rule as RowDeleting: only stored rows are queued for
                // deletion at save time.
                if (AuthenticationPathDeviceListDto.Any(x => x.IdAuthenticationPathDevices == idToDelete && !x.IsNew))
                {
                    AuthenticationPathDeviceListToDelete.Add(idToDelete);
                }
                AuthenticationPathDeviceListDto.RemoveAll(x => x.IdAuthenticationPathDevices == idToDelete);
            }

            ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Device), "Success");

            BindGridView();


        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete EmployeeAutomaticInOut! ", ex);
        }

    }

    /// <summary>
    /// Binds the exit list box to all devices, so its DataBound handler can mark the stored
    /// selection.
    /// </summary>
    protected void ASPxListBoxDevicesExit_Init(object sender, EventArgs e)
    {
        var listBox = (ASPxListBox)sender;
        listBox.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceList;
        listBox.DataBind();
    }

    protected void ASPxListBoxDevicesPair_DataBound(object sender, EventArgs e)
    {
        var listBox = (ASPxListBox)sender;
        // The handler only acts inside the grid's edit form. Outside it, the naming container is
        // not an edit template and the list is left as bound.
        var editTemplateContainer = listBox.NamingContainer as GridViewEditItemTemplateContainer;
        if (editTemplateContainer == null)
            return;

        // The row key is read through the grid's KeyFieldName. A missing or non-GUID key, as for a
        // row still being inserted, clears every selection.
        object rowKeyObject = editTemplateContainer.Grid.GetRowValues(editTemplateContainer.VisibleIndex, editTemplateContainer.Grid.KeyFieldName);
        if (rowKeyObject == null)
        {
            listBox.UnselectAll();
            return;
        }

        if (!Guid.TryParse(rowKeyObject.ToString(), out Guid rowKey))
        {
            listBox.UnselectAll();
            return;
        }

        // A null session list is treated as empty, so a missing buffer leads to an empty selection
        // instead of an exception.
        AuthenticationPathDeviceDto item = (AuthenticationPathDeviceListDto ?? new List<AuthenticationPathDeviceDto>())
            .FirstOrDefault(x => x.IdAuthenticationPathDevices == rowKey);

        string idsSeparatedBySemicolon = item == null ? string.Empty : item.IdDevicesPair;

        HashSet<Guid> selectedIds = ParseSemicolonSeparatedGuids(idsSeparatedBySemicolon);
        SelectItems(listBox, selectedIds);
    }

    protected void ASPxListBoxDevicesExit_DataBound(object sender, EventArgs e)
    {
        var listBox = (ASPxListBox)sender;
        var editTemplateContainer = listBox.NamingContainer as GridViewEditItemTemplateContainer;
        if (editTemplateContainer == null)
            return;

        // Mirrors the pair handler but reads IdDevicesExit. Without a valid key, the whole list is
        // unselected.
        object rowKeyObject = editTemplateContainer.Grid.GetRowValues(editTemplateContainer.VisibleIndex, editTemplateContainer.Grid.KeyFieldName);
        if (rowKeyObject == null)
        {
            listBox.UnselectAll();
            return;
        }

        if (!Guid.TryParse(rowKeyObject.ToString(), out Guid rowKey))
        {
            listBox.UnselectAll();
            return;
        }

        AuthenticationPathDeviceDto item = (AuthenticationPathDeviceListDto ?? new List<AuthenticationPathDeviceDto>())
            .FirstOrDefault(x => x.IdAuthenticationPathDevices == rowKey);

        string idsSeparatedBySemicolon = item == null ? string.Empty : item.IdDevicesExit;

        HashSet<Guid> selectedIds = ParseSemicolonSeparatedGuids(idsSeparatedBySemicolon);
        SelectItems(listBox, selectedIds);
    }

    /// <summary>
    /// Splits on semicolons, trims each token and keeps only the tokens that parse as GUIDs.
    /// Repeated ids collapse into one entry, so " a ; ;b;a" gives the set {a, b}.
    /// </summary>
    private static HashSet<Guid> ParseSemicolonSeparatedGuids(string idsSeparatedBySemicolon)
    {
        var result = new HashSet<Guid>();

        if (string.IsNullOrWhiteSpace(idsSeparatedBySemicolon))
            return result;

        string[] tokens = idsSeparatedBySemicolon.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var token in tokens)
        {
            if (Guid.TryParse(token.Trim(), out Guid id))
                result.Add(id);
        }

        return result;
    }

    /// <summary>
    /// Marks exactly the list items whose values are in the set. Each item is set to selected or
    /// unselected, so no selection from an earlier binding stays behind.
    /// </summary>
    private static void SelectItems(ASPxListBox listBox, HashSet<Guid> selectedIds)
    {
        // If there are no ids to select, keep everything unselected.
        if (selectedIds.Count == 0)
        {
            listBox.UnselectAll();
            return;
        }

        foreach (ListEditItem listItem in listBox.Items)
        {
            // Item values are compared as GUIDs parsed from their string form, so a value that
            // does not parse is always left unselected.
            string listItemValueAsString = Convert.ToString(listItem.Value);

            // If the item value is a valid GUID and is present in the selected ids collection, mark it as selected.
            if (Guid.TryParse(listItemValueAsString, out Guid itemId) && selectedIds.Contains(itemId))
            {
                listItem.Selected = true;
            }
            else
            {
                listItem.Selected = false;
            }
        }
    }


    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // The new row is proposed as the next position in the path. With three buffered rows,
        // OrderPath starts at 4, though the user can change it.
        e.NewValues["OrderPath"] = AuthenticationPathDeviceListDto.Count + 1;
        // All three relay fields start at 1 for a new row.
        e.NewValues["RelayGranted"] = 1;
        e.NewValues["RelayGrantedExit"] = 1;
        e.NewValues["RelayDenied"] = 1;
    }
}
