/*
 * Shows and saves one machine record (code, name, abbreviation, price, card, serial number, active
 * and employee-free flags, and an optional icon image), both for creating and for editing.
 * Page_Load reads idMachines from the query string on every request, where "-1" means a new
 * machine, and on the first non-callback load BindDetails fills the form and dtTask from the
 * database. Uploading or deleting a photo changes the shared iconFileName, iconFileBytes and
 * iconPath, which ButtonAdd_Click passes to AddOrUpdateMachines after checking that the name is
 * filled and the code is unique. On an edit, ButtonAdd_Click compares the form with the row in
 * dtTask to write a field-by-field audit entry in four languages, and on a create it audits the
 * new values.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI;
using DevExpress.Web;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.infrastructure.export.Helpers;
using time.track_portal;
using track.resources.Resources;
using Resources = track.resources.Resources;

public class TaskManagement_MachinesDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelCode;
    protected ASPxTextBox ASPxTextBoxCode;
    protected ASPxLabel ASPxLabelCard;
    protected ASPxTextBox ASPxTextBoxCard;
    protected ASPxLabel ASPxLabelSerialNumber;
    protected ASPxTextBox ASPxTextBoxSerialNumber;
    protected ASPxLabel ASPxLabelNameDevice;
    protected ASPxTextBox ASPxTextBoxNameDevice;
    protected ASPxLabel ASPxLabelPrice;
    protected ASPxSpinEdit ASPxSpinEditPrice;
    protected ASPxCheckBox ASPxCheckBoxActive;
    protected ASPxCheckBox ASPxCheckBoxCanWorkWithoutEmployee;
    protected ASPxImage ASPxImagePhoto;
    protected ASPxUploadControl UploadControl;
    protected ASPxButton ASPxButtonDeletePhoto;
    /// <summary>
    /// Id of the machine being edited, as text; "-1" selects the insert path, the uniqueness filter
    /// without self-exclusion, and the creation audit. Each request builds a new page instance, so
    /// the value is "-1" until Page_Load reads it again from the query string.
    /// </summary>
    public String idMachines = "-1";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Stops all further work, including loading texts and binding, when ValidateUserAccess
            // rejects the user for the task-management module; the null-conditional chain passes
            // null if the logic or licence object is missing.
            if (!ValidateUserAccess(module: TimeTrackLogic?.fLicence?.ModuleTaskManagement))
                return;

            try
            {
                // Read on postbacks as well as on the first load, so ButtonAdd_Click sees the same
                // id the page was opened with.
                if (Request.QueryString["idMachines"] != null)
                {
                    idMachines = Request.QueryString["idMachines"].ToString();
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error getting idMachines to add data to form: ", ex);
                // Any failure reading the parameter falls back to treating the page as a new
                // machine.
                idMachines = "-1";
            }

            loadLanguageResources();
            // Callbacks and postbacks skip this block, so the user's edits are not overwritten
            // from the database.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Machines", "");

                //Icone
                iconFileName = "";
                // Clears the icon state first, so a new machine starts without an icon and an
                // edited one gets only what BindDetails loads.
                iconFileBytes = null;
                iconPath = "";

                if (idMachines != "-1")
                {
                    BindDetails(idMachines);
                }
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Loads the machine row into dtTask and copies its columns into the form controls, and dtTask
    /// stays as the "before" snapshot that ButtonAdd_Click compares against when auditing an
    /// update. Only the first row is used, and a null table or zero rows leaves every control at
    /// its default. If the row holds both an icon name and icon bytes, the image is decoded,
    /// scaled, written to the icons folder and shown through a URL with a random query suffix.
    /// </summary>
    private void BindDetails(string idMachines)
    {
        dtTask = TimeTrackLogic.DbMethods.getMachineById(idMachines);
        if (dtTask != null)
        {
            if (dtTask.Rows.Count > 0)
            {
                ASPxTextBoxCode.Text = dtTask.Rows[0]["code"].ToString();

                ASPxTextBoxName.Text = dtTask.Rows[0]["name"].ToString();

                ASPxTextBoxNameDevice.Text = dtTask.Rows[0]["nameDevice"].ToString();

                // Convert.ToDecimal keeps a fractional price as stored, and a DBNull price
                // throws, which is caught and logged in Page_Load.
                ASPxSpinEditPrice.Value = Convert.ToDecimal(dtTask.Rows[0]["price"]);

                ASPxCheckBoxActive.Checked = Convert.ToBoolean(dtTask.Rows[0]["active"]);
                ASPxCheckBoxCanWorkWithoutEmployee.Checked = Convert.ToBoolean(dtTask.Rows[0]["canWorkWithoutEmployee"]);

                ASPxTextBoxCard.Text = dtTask.Rows[0]["card"].ToString();

                ASPxTextBoxSerialNumber.Text = dtTask.Rows[0]["serialNumber"].ToString();

                // An empty abbreviation is filled from the name, cut to its first 24 characters;
                // for example, a 30-character name gives its first 24 and a 10-character name is
                // copied whole.
                if (ASPxTextBoxNameDevice.Text == "")
                    ASPxTextBoxNameDevice.Text = ASPxTextBoxName.Text.Length > 24 ? ASPxTextBoxName.Text.Substring(0, 24) : ASPxTextBoxName.Text;

                //Icon
                iconFileName = dtTask.Rows[0]["iconName"].ToString();
                // DBNull icon bytes become null, which with the name check below means no image is
                // shown.
                iconFileBytes = dtTask.Rows[0]["iconBytes"] != DBNull.Value ? (Byte[])dtTask.Rows[0]["iconBytes"] : null;

                if (iconFileName != "" && iconFileBytes != null)
                {
                    try
                    {
                        Bitmap iconFileBitmap = ImageHelper.Bytes2Bitmap(iconFileBytes);
                        // ScaleImage's second output is discarded, and only the scaled bitmap is
                        // kept.
                        iconFileBitmap = ImageHelper.ScaleImage(iconFileBitmap, out _);
                        // Path.GetFileName strips any folder part of the stored name, so the file
                        // is written directly in IconsPath; for example, "a\b\logo.png" becomes
                        // "logo.png".
                        string iconFilePath = Path.Combine(TimeTrackLogic.IconsPath, Path.GetFileName(iconFileName));
                        iconFileBitmap.Save(iconFilePath);
                        // A new GUID's 16 bytes encode to 24 Base64 characters ending in "==";
                        // dropping "=" and "+" leaves a token that makes each generated URL
                        // differ, so the browser requests the freshly written file instead of a
                        // cached copy.
                        String r = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "").Replace("+", "");
                        iconPath = TimeTrackLogic.IconsUrl + iconFileName + "?r=" + r;
                        ASPxImagePhoto.ImageUrl = iconPath;
                    }
                    catch (Exception ex)
                    {
                        // A decode, scale or save failure is logged, and the form still shows the
                        // other fields, only without the image.
                        AppLog.Log.Error($"Error creating pictures directory or save file!", ex);
                    }
                }
            }
        }
    }

    // Carregar textos que são do resources
    private void loadLanguageResources()
    {
        // Sets the breadcrumb, the active menu entry and every caption from the current-language
        // resources; this runs on every request, postbacks included, before any data binding.
        UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Machine);

        SetActiveMenuItems("ParentTaskManagement", "Machines");
        PageHeaderLabel.Text = Resources.Localization.Resx.Machine;
        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Return;
        ASPxLabelName.Text = Resources.Localization.Resx.Name + ":";
        ASPxLabelCode.Text = Resources.Localization.Resx.Code + ":";
        ASPxLabelCard.Text = Resources.Localization.Resx.Card + ":";
        ASPxLabelNameDevice.Text = Resources.Localization.Resx.Abbreviation + ":";
        ASPxLabelPrice.Text = Resources.Localization.Resx.Price + ":";
        ASPxCheckBoxActive.Text = Resources.Localization.Resx.ActiveF;
        ASPxLabelSerialNumber.Text = Resources.Localization.Resx.SerialNumber;
        ASPxCheckBoxCanWorkWithoutEmployee.Text = Resources.Localization.Resx.CanWorkWithoutEmployee;
    }

    /// <summary>
    /// Validates and saves the form, then writes an audit entry and shows a success alert that
    /// leads to MachinesList.aspx, or an error alert. Validation failures show a warning and return
    /// before anything is saved.
    /// </summary>
    protected void ButtonAdd_Click(Object sender, EventArgs e)
    {
        try
        {
            // Only the name is required; an empty code, card or serial number is accepted.
            if (ASPxTextBoxName.Text.CompareTo(string.Empty) == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.PleaseFillOutTheFieldOfAssignmentName, "Warning", "");
                return;
            }

            string code = ASPxTextBoxCode.Text;
            string name = ASPxTextBoxName.Text;
            string nameDevice = ASPxTextBoxNameDevice.Text;
            // Stored and audited as 1 or 0 rather than as a boolean.
            int active = ASPxCheckBoxActive.Checked ? 1 : 0;
            string price = ASPxSpinEditPrice.Value.ToString();
            string nCard = ASPxTextBoxCard.Text;

            // Code uniqueness is checked in memory against all machines; when the table is null or
            // empty the check is skipped and the save proceeds.
            DataTable dtValidate = TimeTrackLogic.DbMethods.getAllMachines();

            if (dtValidate != null && dtValidate.Rows.Count > 0)
            {
                // Single quotes are doubled so the code stays a literal inside the
                // DataTable.Select expression; for example, O'Neil becomes O''Neil. A null code is
                // treated as empty.
                string filterCode = (code ?? "").Replace("'", "''");
                if (idMachines == "-1") // verifica a existencia da máquina
                {
                    var query = dtValidate.Select(string.Format(@"code = '{0}'", filterCode));
                    if (query != null && query.Length > 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.TheCodeForThisMachineAlreadyExistsChooseAnother, "Warning", "");
                        return;
                    }
                }
                else // verifica a existencia da máquina para quando se trata de uma alteração dos dados já existentes
                {
                    // When editing, the machine's own row is excluded by id, so keeping the same
                    // code is allowed while taking another machine's code is refused.
                    var query = dtValidate.Select(string.Format(@"code = '{0}' AND idMachines <> '{1}'", filterCode, (idMachines ?? "").Replace("'", "''")));
                    if (query != null && query.Length > 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.TheCodeForThisMachineAlreadyExistsChooseAnother, "Warning", "");
                        return;
                    }
                }

            }



            // The icon name and bytes passed here are whatever the upload or delete handlers last
            // set, or what BindDetails loaded; a result of "-1" signals failure.
            string idInsert = TimeTrackLogic.DbMethods.AddOrUpdateMachines(idMachines, code, name, price, Convert.ToInt32(active), nameDevice, nCard, ASPxTextBoxSerialNumber.Text, iconFileName, iconFileBytes, ASPxCheckBoxCanWorkWithoutEmployee.Checked);

            if (idInsert != "-1")
            {

                if (idMachines != "-1")
                {

                    // The audit text is built once per language; each block compares seven fields
                    // of the loaded row with the form and appends one ChangedField entry per
                    // difference, formatted with the field label, the old value and the new value.
                    string fieldsTrailPT = "";
                    string partialPT = "PT";

                    // Each check compares the text forms of both values, so dtTask.Rows[0] must
                    // still hold the row loaded when the page opened. The icon is not part of the
                    // trail.
                    if (dtTask.Rows[0]["code"].ToString() != code) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("Code", partialPT), dtTask.Rows[0]["code"].ToString(), code); }
                    if (dtTask.Rows[0]["name"].ToString() != name) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("Name", partialPT), dtTask.Rows[0]["name"].ToString(), name); }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString()) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("ActiveM", partialPT), dtTask.Rows[0]["active"].ToString(), active.ToString()); }
                    if (dtTask.Rows[0]["nameDevice"].ToString() != nameDevice) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("deviceName1", partialPT), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice); }
                    if (dtTask.Rows[0]["price"].ToString() != price) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("Price", partialPT), dtTask.Rows[0]["price"].ToString(), price); }
                    if (dtTask.Rows[0]["card"].ToString() != nCard) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("Card", partialPT), dtTask.Rows[0]["card"].ToString(), nCard); }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text) { fieldsTrailPT += string.Format(Shared.Rm_GetString("ChangedField", partialPT), Shared.Rm_GetString("SerialNumber", partialPT), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text); }

                    // The language's MachineChanged header is followed by the joined field
                    // entries; if nothing differed, the line is just the header and a space.
                    String lineUpdatePT = string.Format(Shared.Rm_GetString("MachineChanged", partialPT) + " " + fieldsTrailPT);

                    string fieldsTrailEN = "";
                    string partialEN = "EN";

                    if (dtTask.Rows[0]["code"].ToString() != code) { fieldsTrailEN += string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("Code", partialEN), dtTask.Rows[0]["code"].ToString(), code); }
                    if (dtTask.Rows[0]["name"].ToString() != name) { fieldsTrailEN += string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("Name", partialEN), dtTask.Rows[0]["name"].ToString(), name); }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString()) { fieldsTrailEN += string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("ActiveM", partialEN), dtTask.Rows[0]["active"].ToString(), active.ToString()); }
                    if (dtTask.Rows[0]["nameDevice"].ToString() != nameDevice) { fieldsTrailEN +=string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("deviceName1", partialEN), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice); }
                    if (dtTask.Rows[0]["price"].ToString() != price) { fieldsTrailEN += string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("Price", partialEN), dtTask.Rows[0]["price"].ToString(), price); }
                    if (dtTask.Rows[0]["card"].ToString() != nCard) { fieldsTrailEN += string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("Card", partialEN), dtTask.Rows[0]["card"].ToString(), nCard); }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text) { fieldsTrailEN += string.Format(Shared.Rm_GetString("ChangedField", partialEN), Shared.Rm_GetString("SerialNumber", partialEN), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text); }

                    String lineUpdateEN = string.Format(Shared.Rm_GetString("MachineChanged", partialEN) + " " + fieldsTrailEN);

                    string fieldsTrailFR = "";
                    string partialFR = "FR";

                    if (dtTask.Rows[0]["code"].ToString() != code) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("Code", partialFR), dtTask.Rows[0]["code"].ToString(), code); }
                    if (dtTask.Rows[0]["name"].ToString() != name) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("Name", partialFR), dtTask.Rows[0]["name"].ToString(), name); }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString()) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("ActiveM", partialFR), dtTask.Rows[0]["active"].ToString(), active.ToString()); }
                    if (dtTask.Rows[0]["nameDevice"].ToString() != nameDevice) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("deviceName1", partialFR), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice); }
                    if (dtTask.Rows[0]["price"].ToString() != price) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("Price", partialFR), dtTask.Rows[0]["price"].ToString(), price); }
                    if (dtTask.Rows[0]["card"].ToString() != nCard) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("Card", partialFR), dtTask.Rows[0]["card"].ToString(), nCard); }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text) { fieldsTrailFR += string.Format(Shared.Rm_GetString("ChangedField", partialFR), Shared.Rm_GetString("SerialNumber", partialFR), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text); }

                    String lineUpdateFR = string.Format(Shared.Rm_GetString("MachineChanged", partialFR) + " " + fieldsTrailFR);

                    string fieldsTrailES = "";
                    string partialES = "ES";

                    if (dtTask.Rows[0]["code"].ToString() != code) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("Code", partialES), dtTask.Rows[0]["code"].ToString(), code); }
                    if (dtTask.Rows[0]["name"].ToString() != name) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("Name", partialES), dtTask.Rows[0]["name"].ToString(), name); }
                    if (dtTask.Rows[0]["active"].ToString() != active.ToString()) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("ActiveM", partialES), dtTask.Rows[0]["active"].ToString(), active.ToString()); }
                    if (dtTask.Rows[0]["nameDevice"].ToString() != nameDevice) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("deviceName1", partialES), dtTask.Rows[0]["nameDevice"].ToString(), nameDevice); }
                    if (dtTask.Rows[0]["price"].ToString() != price) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("Price", partialES), dtTask.Rows[0]["price"].ToString(), price); }
                    if (dtTask.Rows[0]["card"].ToString() != nCard) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("Card", partialES), dtTask.Rows[0]["card"].ToString(), nCard); }
                    if (dtTask.Rows[0]["serialNumber"].ToString() != ASPxTextBoxSerialNumber.Text) { fieldsTrailES += string.Format(Shared.Rm_GetString("ChangedField", partialES), Shared.Rm_GetString("SerialNumber", partialES), dtTask.Rows[0]["serialNumber"].ToString(), ASPxTextBoxSerialNumber.Text); }

                    String lineUpdateES = string.Format(Shared.Rm_GetString("MachineChanged", partialES) + " " + fieldsTrailES);

                    // One audit record carries all four language lines, tagged as an update, with
                    // the current user's id and the "Portal" source.
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, lineUpdatePT, lineUpdateEN, lineUpdateFR, lineUpdateES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    ShowAlertBox(Resources.Localization.Resx.MachineUpdatedSuccessfully, "Success", "MachinesList.aspx");
                }
                else
                {
                    // Creation lines list name, code, active, abbreviation and price separated by
                    // " ; ", then card and serial number separated by ";" alone; for example, the
                    // created header followed by "Press ; M01 ; 1 ; Press ; 12.5;;SN9".
                    String lineCreatePT = string.Format(Shared.Rm_GetString("MachineCreated", "PT") + " " + name + " ; " + code + " ; " + active + " ; " + nameDevice + " ; " + price + ";" + nCard + ";" + ASPxTextBoxSerialNumber.Text, Array.Empty<object>());
                    String lineCreateEN = string.Format(Shared.Rm_GetString("MachineCreated", "EN") + " " + name + " ; " + code + " ; " + active + " ; " + nameDevice + " ; " + price + ";" + nCard + ";" + ASPxTextBoxSerialNumber.Text, Array.Empty<object>());
                    String lineCreateFR = string.Format(Shared.Rm_GetString("MachineCreated", "FR") + " " + name + " ; " + code + " ; " + active + " ; " + nameDevice + " ; " + price + ";" + nCard + ";" + ASPxTextBoxSerialNumber.Text, Array.Empty<object>());
                    String lineCreateES = string.Format(Shared.Rm_GetString("MachineCreated", "ES") + " " + name + " ; " + code + " ; " + active + " ; " + nameDevice + " ; " + price + ";" + nCard + ";" + ASPxTextBoxSerialNumber.Text, Array.Empty<object>());

                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeCreate, lineCreatePT, lineCreateEN, lineCreateFR, lineCreateES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    ShowAlertBox(Resources.Localization.Resx.MachineAddedSuccessfully, "Success", "MachinesList.aspx");
                }
            }
            else
            {
                // AddOrUpdateMachines returned "-1", and the message depends on whether the page
                // was editing or adding.
                if (idMachines != "-1")
                    ShowAlertBox(Resources.Localization.Resx.ErrorUpdatingMachine, "Error", "");
                else
                    ShowAlertBox(Resources.Localization.Resx.ErrorAddingMachine, "Error", "");
            }
        }
        catch (Exception ex)
        {
            // Exceptions are only logged; the user gets no alert.
            AppLog.Log.Error("", ex);
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Leaves without saving, so unsaved form and icon changes are dropped.
        this.Page.Response.Redirect("~/TaskManagement/MachinesList.aspx");
    }

    protected void ASPxButtonDeletePhoto_Click(object sender, EventArgs e)
    {
        // Removal sets the bytes to an empty array rather than null and the name to empty, and the
        // next save passes both to AddOrUpdateMachines. Nothing reaches the database until Save is
        // clicked, and this handler deletes no file from the icons folder.
        iconFileBytes = new byte[0];
        iconFileName = "";
        iconPath = "";
        ASPxImagePhoto.ImageUrl = iconPath;
        ASPxImagePhoto.DataBind();
    }
    
    /// <summary>
    /// Handles a finished upload: it keeps the original file bytes for saving, writes a scaled JPEG
    /// copy to the icons folder under the uploaded file's name, and returns the new display URL to
    /// the client as callback data.
    /// </summary>
    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        iconFileName = Path.GetFileName(e.UploadedFile.FileName);
        // The unscaled uploaded bytes are what AddOrUpdateMachines stores; only the copy on disk
        // is scaled.
        iconFileBytes = e.UploadedFile.FileBytes;
        string iconFilePath = Path.Combine(TimeTrackLogic.IconsPath, iconFileName);
        Bitmap iconFileBitmap = new Bitmap(System.Drawing.Image.FromStream(e.UploadedFile.FileContent));
        iconFileBitmap = ImageHelper.ScaleImage(iconFileBitmap, out _);
        // Saved as JPEG whatever the uploaded file type, under the original name and extension,
        // replacing any file of that name.
        iconFileBitmap.Save(iconFilePath, ImageFormat.Jpeg);
        // Same random token as in BindDetails, so the browser fetches the newly saved file.
        Guid R = Guid.NewGuid();
        String r = Convert.ToBase64String(R.ToByteArray());
        r = r.Replace("=", "");
        r = r.Replace("+", "");
        iconPath = TimeTrackLogic.IconsUrl + iconFileName + "?r=" + r;
        ASPxImagePhoto.ImageUrl = iconPath;
        ASPxImagePhoto.DataBind();
        e.CallbackData = iconPath;
    }
}
