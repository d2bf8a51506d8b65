/*
 * Provides the add-and-edit page for a task: it loads lookup lists into the form, fills the form
 * from the stored task when an id is in the query string, and on save validates the fields, writes
 * the task, rebuilds one child task per selected machine and syncs the task's sector links.
 * Page_Load calls BindDetails only on the first request. BindDetails leaves the loaded row in
 * dtTask, and ButtonAdd_Click later compares that row with the form to build the audit text for an
 * update. The icon state (iconFileName, iconFileBytes, iconPath) is shared by BindDetails, the
 * upload and delete-photo handlers, and the save handler, which passes the name and bytes to
 * AddOrUpdateTaskManagement. The value "-1" in idTaskManagement means a new task throughout, and a
 * returned id of "-1" means the write failed.
 */
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.domain.Helpers;
using track.infrastructure.logging;
using Resources = track.resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain.Entities;
using track.domain.Constants;

public class TaskManagement_TaskManagementDetails : BasePageExtended
{
    /// <summary>
    /// Id of the task being edited, taken from the query string. The value "-1" selects the add
    /// path in Page_Load, the error message choice and the child-insert block. After a successful
    /// insert, ButtonAdd_Click replaces it with the new id.
    /// </summary>
    public string idTaskManagement = "-1";

    /// <summary>
    /// These fields are matched by ID to the controls declared in the page markup, and every
    /// handler reads and writes the form through them.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelCode;
    protected ASPxTextBox ASPxTextBoxCode;
    protected ASPxLabel ASPxLabelcodeAuxiliar;
    protected ASPxTextBox ASPxTextBoxcodeAuxiliar;
    protected ASPxCheckBox ASPxCheckBoxActive;
    protected ASPxLabel ASPxLabelNameDevice;
    protected ASPxTextBox ASPxTextBoxNameDevice;
    protected ASPxLabel ASPxLabelCostCenter;
    protected ASPxComboBox ASPxComboBoxCostCenter;
    protected ASPxLabel ASPxLabel6;
    /// <summary>
    /// BindDetails focuses a node here with an employee Guid and name, and ButtonAdd_Click saves
    /// the focused node's Id, or an empty string when no node is focused.
    /// </summary>
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelCard;
    protected ASPxTextBox ASPxTextBoxCard;
    protected ASPxLabel ASPxLabelUnit;
    protected ASPxComboBox ASPxComboBoxUnit;
    protected ASPxLabel ASPxLabelIndexType;
    protected ASPxComboBox ASPxComboBoxIndexType;
    protected ASPxLabel ASPxLabelProfile;
    protected ASPxComboBox ASPxComboBoxProfile;
    protected ASPxLabel ASPxLabelExpectedHours;
    protected ASPxTimeEdit ASPxTimeEditExpectedHours;
    protected ASPxLabel ASPxLabelMinEmployees;
    protected ASPxSpinEdit ASPxSpinEditMinEmployees;
    protected ASPxLabel ASPxLabelMaxEmployees;
    protected ASPxSpinEdit ASPxSpinEditMaxEmployees;
    protected ASPxLabel ASPxLabelBarcodeNumber;
    protected ASPxTextBox ASPxTextBoxBarcodeNumber;
    protected ASPxButton ASPxButtonGenerateBarcode;
    protected ASPxLabel ASPxLabelObservations;
    protected ASPxTextBox ASPxTextBoxObservations;
    protected ASPxImage ASPxImagePhoto;
    protected ASPxUploadControl UploadControl;
    protected ASPxButton ASPxButtonDeletePhoto;
    protected ASPxLabel ASPxLabelMachines;
    protected ASPxCheckBoxList ASPxCheckBoxListMachines;
    protected ASPxLabel ASPxLabelSectors;
    protected ASPxCheckBoxList ASPxCheckBoxListSectors;
    protected ASPxLabel ASPxLabelIndexValue;
    protected ASPxTextBox ASPxTextBoxIndexValue;

    #region

    /// <summary>
    /// Runs on every request. Access checking, reading the id and setting label texts happen each
    /// time, but the lookup binding and form defaults happen only on the first GET, so they don't
    /// overwrite what the user entered on postbacks and callbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            // When the access check fails, the page stops here, so nothing is bound and no id is
            // read.
            if (!ValidateUserAccess(null, TimeTrackLogic?.fLicence?.ModuleTaskManagement)) return;

            // Any exception while reading the query string falls back to "-1", so the page then
            // acts as an add form rather than failing.
            try
            {
                if (Request.QueryString["idTaskManagement"] != null)
                {
                    idTaskManagement = Request.QueryString["idTaskManagement"].ToString();
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error getting idTaskManagement to add data to form: ", ex);
                idTaskManagement = "-1";
            }

            //Load Language
            loadLanguageResources();
            // This block runs only on the initial load. It binds the lists before BindDetails
            // runs, because BindDetails selects items by value and those items must already exist.
            if (!IsCallback && !IsPostBack)
            {
                //Audit Access
                AddViewPageAudit("Task", "");

                //Load Profiles
                ASPxComboBoxProfile.ValueField = "IdTaskManagementProfile";
                ASPxComboBoxProfile.TextField = "Name";
                ASPxComboBoxProfile.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementProfiles;
                ASPxComboBoxProfile.DataBind();

                //Load Machines
                TimeTrackLogic.DbMethods.getAllMachinesEnabled();

                //Load Units
                ASPxComboBoxUnit.DataSource = TimeTrackLogic.Logic.AuxiliarTables.TaskManagementUnits;
                ASPxComboBoxUnit.TextField = "Name";
                ASPxComboBoxUnit.ValueField = "IdTaskManagementUnits";
                ASPxComboBoxUnit.DataBind();

                // The index-type options are built in code rather than read from the database.
                // Their ids 0, 1 and 2 are what ButtonAdd_Click stores through Convert.ToInt32; if
                // nothing is selected, Convert.ToInt32(null) gives 0, the first option.
                System.Data.DataTable dt = new System.Data.DataTable();
                dt.Columns.Add("id", typeof(int));
                dt.Columns.Add("name", typeof(string));

                dt.Rows.Add(0, "Manual");
                dt.Rows.Add(1, "Dias");
                dt.Rows.Add(2, "Meses anteriores");

                //Load Index Types
                ASPxComboBoxIndexType.DataSource = dt;
                ASPxComboBoxIndexType.TextField = "name";
                ASPxComboBoxIndexType.ValueField = "id";
                ASPxComboBoxIndexType.DataBind();

                //Load Cost Centers
                ASPxComboBoxCostCenter.DataSource = TimeTrackLogic.DbMethods.GetAllCentrosCusto(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString());
                ASPxComboBoxCostCenter.TextField = "name";
                ASPxComboBoxCostCenter.ValueField = "idCostCenter";
                ASPxComboBoxCostCenter.DataBind();

                //Load Machines
                ASPxCheckBoxListMachines.DataSource = TimeTrackLogic.DbMethods.getAllMachinesEnabled();
                ASPxCheckBoxListMachines.TextField = "name";
                ASPxCheckBoxListMachines.ValueField = "idMachines";
                ASPxCheckBoxListMachines.DataBind();

                //Load Sectors
                ASPxCheckBoxListSectors.DataSource = TimeTrackLogic.DbMethods.GetSectors("", -1);
                ASPxCheckBoxListSectors.TextField = "name";
                ASPxCheckBoxListSectors.ValueField = "idSectors";
                ASPxCheckBoxListSectors.DataBind();

                //Load ExpectedHours Field
                ASPxTimeEditExpectedHours.DateTime = System.DateTime.Now.Date;

                //Load Code
                ASPxTextBoxCode.Text = "11";

                //Load Code Auxiliar
                ASPxTextBoxcodeAuxiliar.Text = "";

                //Set Icon
                iconFileName = "";
                iconFileBytes = default(byte[]);
                iconPath = "";

                //Check if the task is ADD or UPDATE
                if (idTaskManagement != "-1")
                {
                    BindDetails(idTaskManagement);
                }
                else
                {
                    // For a new task every enabled machine starts checked, so saving without
                    // changes creates one child task per machine.
                    ASPxCheckBoxListMachines.SelectAll();
                }
            }


        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    #endregion

    #region BindDetails

    /// <summary>
    /// Fills the form from the first row of getTaskManagementById and keeps that row in dtTask for
    /// the audit comparison in ButtonAdd_Click. If no row comes back, the form keeps the defaults
    /// from Page_Load. After the scalar fields, it checks machines from the task's child rows,
    /// checks sectors from its sector rows, rebuilds the icon file and focuses the stored employee.
    /// </summary>
    private void BindDetails(string idTaskManagement)
    {
        dtTask = TimeTrackLogic.DbMethods.getTaskManagementById(idTaskManagement);

        if (dtTask != null && dtTask.Rows.Count > 0)
        {
            //Load Type
            ASPxComboBoxIndexType.Value = dtTask.Rows[0]["taskManagementIndexType"].ToString();

            //Load Value
            ASPxTextBoxIndexValue.Text = dtTask.Rows[0]["taskManagementIndexValue"].ToString();

            //Load Name
            ASPxTextBoxName.Text = dtTask.Rows[0]["name"].ToString();

            //Load NameDevice
            ASPxTextBoxNameDevice.Text = dtTask.Rows[0]["nameDevice"].ToString();
            // When the stored abbreviation is empty, it falls back to the name, cut to its first
            // 24 characters; for example, a 30-character name gives its first 24.
            if (ASPxTextBoxNameDevice.Text == "")
                ASPxTextBoxNameDevice.Text = ASPxTextBoxName.Text.Length > 24 ? ASPxTextBoxName.Text.Substring(0, 24) : ASPxTextBoxName.Text;

            //Load Code
            ASPxTextBoxCode.Text = dtTask.Rows[0]["code"].ToString();

            //Load CodeAuxiliar
            ASPxTextBoxcodeAuxiliar.Text = dtTask.Rows[0]["codeAuxiliar"].ToString();

            //Load Card
            ASPxTextBoxCard.Text = dtTask.Rows[0]["card"].ToString();

            //Load BarCodeNumber
            ASPxTextBoxBarcodeNumber.Text = dtTask.Rows[0]["barcodeNumber"].ToString();

            //Load Observations
            ASPxTextBoxObservations.Text = dtTask.Rows[0]["observations"].ToString();

            //Load ExpectedHours Field
            ASPxTimeEditExpectedHours.DateTime = Convert.ToDateTime(dtTask.Rows[0]["expectedHours"]);

            //Load Active
            ASPxCheckBoxActive.Checked = Convert.ToBoolean(dtTask.Rows[0]["active"]);

            //Load Profiles
            ASPxComboBoxProfile.Value = dtTask.Rows[0]["idTaskManagementProfile"].ToString();

            //Load Units
            if (dtTask.Rows[0]["idTaskManagementUnits"].ToString() != "" &&
                dtTask.Rows[0]["idTaskManagementUnits"].ToString() != AppConstants.EMPTY_ID)
            {
                ASPxComboBoxUnit.Value = dtTask.Rows[0]["idTaskManagementUnits"].ToString();
            }
            else
            {
                ASPxComboBoxUnit.SelectedIndex = 0;
            }

            //Load MinNumberEmployees
            ASPxSpinEditMinEmployees.Value = Convert.ToInt32(dtTask.Rows[0]["minNumberEmployees"]);

            //Load MaxNumberEmployees
            ASPxSpinEditMaxEmployees.Value = Convert.ToInt32(dtTask.Rows[0]["maxNumberEmployees"]);

            // Machines
            System.Data.DataTable TaskChild = TimeTrackLogic.DbMethods.getTaskManagementChildrens(idTaskManagement);
            // Each child row names one machine. The inner loop checks the matching list item and
            // stops at the first match, and child rows whose machine is not in the enabled list
            // are ignored.
            if (TaskChild != null && TaskChild.Rows.Count > 0)
            {
                for (int r = 0; r < TaskChild.Rows.Count; r++)
                {
                    string idMachine = TaskChild.Rows[r]["idMachine"].ToString();
                    for (int i = 0; i < ASPxCheckBoxListMachines.Items.Count; i++)
                    {
                        if (ASPxCheckBoxListMachines.Items[i].Value.ToString() == idMachine)
                        {
                            ASPxCheckBoxListMachines.Items[i].Selected = true;
                            break;
                        }
                    }
                }
            }

            //Load Cost Centers
            ASPxComboBoxCostCenter.Value = dtTask.Rows[0]["idCostCenter"].ToString();

            // Sectors
            System.Data.DataTable SectorTasks = TimeTrackLogic.DbMethods.GetTaskManagementSectors(idTaskManagement);
            // Same matching as for machines: each stored sector link checks the sector item with
            // an equal value string.
            if (SectorTasks != null && SectorTasks.Rows.Count > 0)
            {
                for (int r = 0; r < SectorTasks.Rows.Count; r++)
                {
                    string idSectors = SectorTasks.Rows[r]["idSectors"].ToString();
                    for (int i = 0; i < ASPxCheckBoxListSectors.Items.Count; i++)
                    {
                        if (ASPxCheckBoxListSectors.Items[i].Value.ToString() == idSectors)
                        {
                            ASPxCheckBoxListSectors.Items[i].Selected = true;
                            break;
                        }
                    }
                }
            }

            //Load Photo
            iconFileName = System.IO.Path.GetFileName(dtTask.Rows[0]["iconName"].ToString());
            // A DBNull column gives null, which together with an empty name skips the image
            // rebuild below.
            iconFileBytes = dtTask.Rows[0]["iconBytes"] != DBNull.Value ? (byte[])dtTask.Rows[0]["iconBytes"] : null;

            if (iconFileName != "" && iconFileBytes != null)
            {
                try
                {
                    bool smallFile;
                    // The stored bytes are scaled and written to IconsPath under the stored file
                    // name, so the image can be served from IconsUrl.
                    System.Drawing.Bitmap newImage = track.infrastructure.export.Helpers.ImageHelper.ScaleImage(track.infrastructure.export.Helpers.ImageHelper.Bytes2Bitmap(iconFileBytes), out smallFile);

                    string newPath = System.IO.Path.Combine(TimeTrackLogic.IconsPath, iconFileName);
                    newImage.Save(newPath);
                    string fn;
                    // A GUID is converted to Base64 with '=' and '+' removed and added as the "r"
                    // query value. Each load therefore gives a new URL for the same file name, so
                    // the browser fetches it again instead of showing an older cached image. A
                    // 16-byte GUID gives 24 Base64 characters, of which two are padding '='.
                    Guid rn = Guid.NewGuid();
                    fn = System.Convert.ToBase64String(rn.ToByteArray());
                    fn = fn.Replace("=", "");
                    fn = fn.Replace("+", "");
                    iconPath = TimeTrackLogic.IconsUrl + iconFileName + "?r=" + fn;
                    ASPxImagePhoto.ImageUrl = iconPath;
                }
                catch (Exception ex)
                {
                    // If the image fails, it is only logged. iconFileName and iconFileBytes stay
                    // set, so a later save still sends them even though no photo is shown.
                    AppLog.Log.Error("Error creating pictures directory or save file!", ex);
                }
            }

            // Search Employee by id
            string selectedEmployee = dtTask.Rows[0]["idEmployees"].ToString();
            Guid guid;
            // The employee node is focused only when the stored id parses as a Guid and that
            // employee is in EmployeeDetails.EmployeeList; otherwise the tree keeps no focused
            // node.
            if (!string.IsNullOrEmpty(selectedEmployee) && Guid.TryParse(selectedEmployee, out guid))
            {
                EmployeeAggregateDto value = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == guid);
                if (value != null)
                {
                    SelectionTree.SetFocusedNode(guid, value.Name);
                }
            }

        }
    }
    #endregion

    #region Load language
    /// <summary>
    /// Called on every request from Page_Load, before the first-load block, so labels and button
    /// texts follow the current resource culture on postbacks as well.
    /// </summary>
    private void loadLanguageResources()
    {
        #region titulo
        UpdateBreadcrumbText(Resources.Localization.Resx.TaskManagement, Resources.Localization.Resx.Tasks);
        SetActiveMenuItems("ParentTaskManagement", "Tasks");

        PageHeaderLabel.Text = Resources.Localization.Resx.Tasks;

        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Return;

        ASPxLabelCode.Text = Resources.Localization.Resx.Code + ":";
        ASPxLabelName.Text = Resources.Localization.Resx.Name + ":";
        ASPxLabelUnit.Text = Resources.Localization.Resx.Units + ":";
        ASPxLabelMinEmployees.Text = Resources.Localization.Resx.MinOfEmployees + ":";
        ASPxLabelBarcodeNumber.Text = Resources.Localization.Resx.Barcode + ":";
        ASPxLabelNameDevice.Text = Resources.Localization.Resx.Abbreviation + ":";
        ASPxLabelCostCenter.Text = Resources.Localization.Resx.CostCenter + ":";            
        ASPxLabelIndexType.Text = Resources.Localization.Resx.Index + ":";
        ASPxLabelMaxEmployees.Text = Resources.Localization.Resx.MaxOfEmployees + ":";
        ASPxButtonGenerateBarcode.Text = Resources.Localization.Resx.GenerateBarcode;
        ASPxLabelExpectedHours.Text = Resources.Localization.Resx.ExpectedHours + ":";
        ASPxLabelProfile.Text = Resources.Localization.Resx.Profile + ":";
        ASPxLabelIndexValue.Text = Resources.Localization.Resx.IndexValue + ":";
        ASPxLabelObservations.Text = Resources.Localization.Resx.Observations + ":";
        ASPxCheckBoxActive.Text = Resources.Localization.Resx.ActiveF;
        ASPxLabelCard.Text = Resources.Localization.Resx.Card + ":";

        ASPxLabelMachines.Text = Resources.Localization.Resx.Machines + ":";            

        #endregion
    }
    #endregion

    #region Buttons

    #region ButtonAdd_Click

    /// <summary>
    /// Handles both insert and update, depending on idTaskManagement. The order is: validate the
    /// required fields, read the form, reject reserved or duplicate codes, write the task, build
    /// the update audit text and delete the old children, recreate the machine children and sync
    /// the sectors, and finally record an audit entry and show the result.
    /// </summary>
    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        try
        {                
            bool validationErrorsExist = false;
            bool validationErrorsExist_CostCenter = false;
            bool validationErrorsExist_Unit = false;                
            bool validationErrorsExist_Profile = false;
            string strErrors = "";

            //Check required fields
            ASPxTextBoxName.CssClass = "";
            if (ASPxTextBoxName.Text == "")
            {
                strErrors += ("</br> - " + Resources.Localization.Resx.Name);
                ASPxTextBoxName.CssClass = "fieldBorderStyle";
                validationErrorsExist = true;
            }

            ASPxTextBoxCode.CssClass = "";
            if (ASPxTextBoxCode.Text == "")
            {
                strErrors += ("</br> - " + Resources.Localization.Resx.Code);
                ASPxTextBoxCode.CssClass = "fieldBorderStyle";
                validationErrorsExist = true;
            }

            ASPxComboBoxUnit.CssClass = "";
            if (ASPxComboBoxUnit.SelectedItem == null)
            {
                strErrors += ("</br> - " + Resources.Localization.Resx.Units);
                ASPxComboBoxUnit.CssClass = "fieldBorderStyle";
                validationErrorsExist_Unit = true;
            }

            ASPxComboBoxCostCenter.CssClass = "";
            if (ASPxComboBoxCostCenter.SelectedItem == null)
            {
                strErrors += ("</br> - " + Resources.Localization.Resx.CostCenter);
                ASPxComboBoxCostCenter.CssClass = "fieldBorderStyle";
                validationErrorsExist_CostCenter = true;
            }

            ASPxComboBoxProfile.CssClass = "";
            if (ASPxComboBoxProfile.SelectedItem == null)
            {
                strErrors += ("</br> - " + Resources.Localization.Resx.Profile);
                ASPxComboBoxProfile.CssClass = "fieldBorderStyle";
                validationErrorsExist_Profile = true;
            }

            if (validationErrorsExist || validationErrorsExist_CostCenter || validationErrorsExist_Unit ||                   
                validationErrorsExist_Profile)
            {                    

                // Nothing is written when any required field is missing. The alert lists every
                // missing field at once.
                ShowAlertBox(Resources.Localization.Resx.RequiredFields + ":" + strErrors, "warning", "");
                return;
            }

            //Get data from form
            string name = ASPxTextBoxName.Text;
            string nameDevice = ASPxTextBoxNameDevice.Text;
            string code = ASPxTextBoxCode.Text;
            int active = ASPxCheckBoxActive.Checked == true ? 1 : 0;
            // The profile Value can be read without a null check because the SelectedItem check
            // above has already returned for an empty profile.
            string idProfile = ASPxComboBoxProfile.Value.ToString();
            string idUnit = ASPxComboBoxUnit.Value != null ? ASPxComboBoxUnit.Value.ToString() : new Guid().ToString();
            String barcode = ASPxTextBoxBarcodeNumber.Text;
            int IndexType = Convert.ToInt32(ASPxComboBoxIndexType.Value);
            // A dot is swapped for a comma before parsing, so "1.5" is passed as "1,5". An empty
            // box gives 0 without calling Conversions.GetDouble.
            double IndexValue = ASPxTextBoxIndexValue.Text != "" ? Conversions.GetDouble(ASPxTextBoxIndexValue.Text.Replace(".", ","), 0) : 0;                
            // Only the time of day is kept, on the fixed date 2000-01-01. For example, 08:30:00 on
            // any date becomes 2000-01-01 08:30:00.
            DateTime ExpectedHours = new DateTime(2000, 1, 1, ASPxTimeEditExpectedHours.DateTime.Hour, ASPxTimeEditExpectedHours.DateTime.Minute, ASPxTimeEditExpectedHours.DateTime.Second);
            // Convert.ToInt32 turns a null spin value into 0, so empty minimum and maximum fields
            // are saved as 0.
            int minNumberEmployees = Convert.ToInt32(ASPxSpinEditMinEmployees.Value);
            int maxNumberEmployees = Convert.ToInt32(ASPxSpinEditMaxEmployees.Value);                
            string card = ASPxTextBoxCard.Text;

            //Log
            string loginfo = "";
            string loginfoEN = "";
            string loginfoFR = "";
            string loginfoES = "";

            //Check Used codes
            if (code == "0" || code == "1" || code == "2" || code == "3" || code == "4" || code == "5" || code == "6" || code == "7" || 
                code == "8" || code == "9" || code == "10")
            {
                ShowAlertBox(Resources.Localization.Resx.YouCanNotChooseTaskCodeBelow10TheyAreReservedForAttendance, "Warning", "");
                return;
            }

            // A matching code is rejected only when the first row found belongs to a different
            // task, so re-saving a task with its own code is allowed.
            System.Data.DataTable dtCodeExists = TimeTrackLogic.DbMethods.getTaskManagementByCode(code);
            if (dtCodeExists != null && dtCodeExists.Rows.Count > 0 && dtCodeExists.Rows[0]["idTaskManagement"].ToString() != idTaskManagement)
            {
                //Code already exists on DB
                ShowAlertBox(Resources.Localization.Resx.TheCodeForThisTaskAlreadyExistsChooseAnother, "Warning", "");
                return;
            }
            TreeDto node = SelectionTree.GetFocusedNode();

            //Add/Update
            string newIdTask = TimeTrackLogic.DbMethods.AddOrUpdateTaskManagement(idTaskManagement, code, name, idProfile, active, barcode, "", "", idUnit,
                minNumberEmployees, maxNumberEmployees, IndexType, IndexValue, ASPxComboBoxCostCenter.Value.ToString(), nameDevice, ASPxTextBoxObservations.Text, ExpectedHours, card,
                iconFileName, iconFileBytes, ASPxTextBoxcodeAuxiliar.Text, node == null ? "" : node.Id.ToString(),
                "", "", "", "", "", "", "", "", false);

            System.Data.DataTable SectorTasks = null;
            // Captured before idTaskManagement is overwritten with the new id below, because
            // afterwards the "-1" test can no longer tell an insert from an update.
            bool isNewTask = idTaskManagement == "-1";

            if (idTaskManagement == "-1")
            {
                idTaskManagement = newIdTask;
            }
            else
            {
                // UPDATE History and delete Childrens
                if (dtTask.Rows[0]["code"].ToString() != code)
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("Code", "PT"), dtTask.Rows[0]["code"].ToString(), code);
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("Code", "EN"), dtTask.Rows[0]["code"].ToString(), code);
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("Code", "FR"), dtTask.Rows[0]["code"].ToString(), code);
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("Code", "ES"), dtTask.Rows[0]["code"].ToString(), code);
                }
                if (dtTask.Rows[0]["name"].ToString() != name)
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("Name", "PT"), dtTask.Rows[0]["name"].ToString(), name);
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("Name", "EN"), dtTask.Rows[0]["name"].ToString(), name);
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("Name", "FR"), dtTask.Rows[0]["name"].ToString(), name);
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("Name", "ES"), dtTask.Rows[0]["name"].ToString(), name);
                }
                if (dtTask.Rows[0]["active"].ToString() != active.ToString())
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("ActiveM", "PT"), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("ActiveM", "EN"), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("ActiveM", "FR"), dtTask.Rows[0]["active"].ToString(), active.ToString());
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("ActiveM", "ES"), dtTask.Rows[0]["active"].ToString(), active.ToString());
                }
                if (dtTask.Rows[0]["barcodeNumber"].ToString() != barcode)
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("Barcode", "PT"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcode);
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("Barcode", "EN"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcode);
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("Barcode", "FR"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcode);
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("Barcode", "ES"), dtTask.Rows[0]["barcodeNumber"].ToString(), barcode);
                }
                if (dtTask.Rows[0]["minNumberEmployees"].ToString() != minNumberEmployees.ToString())
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("MinOfEmployees", "PT"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("MinOfEmployees", "EN"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("MinOfEmployees", "FR"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("MinOfEmployees", "ES"), dtTask.Rows[0]["minNumberEmployees"].ToString(), minNumberEmployees.ToString());
                }
                if (dtTask.Rows[0]["maxNumberEmployees"].ToString() != maxNumberEmployees.ToString())
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("MaxOfEmployees", "PT"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("MaxOfEmployees", "EN"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("MaxOfEmployees", "FR"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("MaxOfEmployees", "ES"), dtTask.Rows[0]["maxNumberEmployees"].ToString(), maxNumberEmployees.ToString());
                }
                if (dtTask.Rows[0]["observations"].ToString() != ASPxTextBoxObservations.Text)
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("Observations", "PT"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("Observations", "EN"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("Observations", "FR"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("Observations", "ES"), dtTask.Rows[0]["observations"].ToString(), ASPxTextBoxObservations.Text);
                }
                if (dtTask.Rows[0]["card"].ToString() != card)
                {
                    loginfo += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "PT"), track.application.Logic.Shared.Rm_GetString("Card", "PT"), dtTask.Rows[0]["card"].ToString(), card);
                    loginfoEN += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "EN"), track.application.Logic.Shared.Rm_GetString("Card", "EN"), dtTask.Rows[0]["card"].ToString(), card);
                    loginfoFR += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "FR"), track.application.Logic.Shared.Rm_GetString("Card", "FR"), dtTask.Rows[0]["card"].ToString(), card);
                    loginfoES += string.Format(track.application.Logic.Shared.Rm_GetString("ChangedField", "ES"), track.application.Logic.Shared.Rm_GetString("Card", "ES"), dtTask.Rows[0]["card"].ToString(), card);
                }

                // On update the old child tasks are deleted and then rebuilt from the current
                // machine selection. The sector links are read only after this delete, to serve as
                // the baseline for the sector sync.
                TimeTrackLogic.DbMethods.deleteTaskManagementChildrens(idTaskManagement);
                SectorTasks = TimeTrackLogic.DbMethods.GetTaskManagementSectors(idTaskManagement);
            }

            //INSERT CHILDRENS
            if (idTaskManagement != "-1")
            {
                //Machines
                try
                {
                    // One child task is created, with id "-1", for each checked machine. Its
                    // parent is idTaskManagement and it records the machine id.
                    for (int i = 0; i < ASPxCheckBoxListMachines.SelectedItems.Count; i++)
                    {
                        string selectedMachines = ASPxCheckBoxListMachines.SelectedItems[i].Value.ToString();
                        //load Machine
                        System.Data.DataTable dtMachine = TimeTrackLogic.DbMethods.getMachineById(selectedMachines);
                        if (dtMachine != null && dtMachine.Rows.Count > 0)
                        {
                            // The child's code is the parent code followed by the machine code,
                            // and its name and abbreviation are the parent's values joined to the
                            // machine's with " - ". For example, code "123" with machine code "45"
                            // gives "12345".
                            string newCode = code + dtMachine.Rows[0]["code"]?.ToString();
                            string newName = name + " - " + dtMachine.Rows[0]["name"]?.ToString();
                            string newDevice = nameDevice + " - " + dtMachine.Rows[0]["nameDevice"]?.ToString();

                            // The barcode is forced to 12 characters: longer codes keep their
                            // first 12, and shorter ones are left-padded with zeros. For example,
                            // "12345" becomes "000000012345" before CalculateBarcodeCheckDigit
                            // runs.
                            string newBarcode = newCode;
                            string CardChildren = dtMachine.Rows[0]["card"].ToString();
                            //Truncate to 12 digits
                            while (newBarcode.Length > 12) newBarcode = newBarcode.Substring(0, 12);
                            //Add prepend Zeros
                            while (newBarcode.Length < 12) newBarcode = "0" + newBarcode;
                            //Calculate Check Digit
                            newBarcode = StringHelper.CalculateBarcodeCheckDigit(newBarcode);

                            TimeTrackLogic.DbMethods.AddOrUpdateTaskManagement("-1", newCode, newName, idProfile, Convert.ToInt32(active), newBarcode, idTaskManagement, selectedMachines,
                                idUnit, minNumberEmployees, maxNumberEmployees, IndexType, IndexValue, ASPxComboBoxCostCenter.Value.ToString(), newDevice, ASPxTextBoxObservations.Text, ExpectedHours, CardChildren,
                                dtMachine.Rows[0]["iconName"].ToString(), dtMachine.Rows[0]["iconBytes"] != DBNull.Value ? (byte[])dtMachine.Rows[0]["iconBytes"] : null, "", 
                                node == null ? "" : node.Id.ToString(), "", "", "", "", "", "", "", "", false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The try surrounds the whole loop, so an error on one machine skips every
                    // machine after it. The error is logged and the sector sync still runs.
                    track.infrastructure.logging.AppLog.Log.Error("", ex);
                }

                //Sectors
                try
                {
                    // Every item is visited, not only the checked ones. A checked sector without a
                    // link is added, an unchecked sector with a link is deleted, and items whose
                    // state already matches are left alone. For a new task SectorTasks is null, so
                    // every checked sector is added.
                    for (int i = 0; i < ASPxCheckBoxListSectors.Items.Count; i++)
                    {
                        string selectedSectors = ASPxCheckBoxListSectors.Items[i].Value.ToString();

                        // This is a DataTable.Select filter built from the item value in quotes;
                        // any row it returns means the link already exists.
                        bool exists = SectorTasks != null && SectorTasks.Select("idSectors = '" + selectedSectors + "'").Length > 0;
                        if (ASPxCheckBoxListSectors.Items[i].Selected)
                        {
                            if (!exists)
                                TimeTrackLogic.DbMethods.AddTaskManagementSectors(idTaskManagement, selectedSectors, 0, false, true);
                        }
                        else
                        {
                            if (exists)
                                TimeTrackLogic.DbMethods.DeleteTaskManagementSectors(idTaskManagement, selectedSectors);
                        }
                    }
                }
                catch (Exception ex)
                {
                    track.infrastructure.logging.AppLog.Log.Error("", ex);
                }
            }

            // Success is judged only by the parent write, so failures in children or sectors,
            // which are only logged, still lead to the success message.
            if (newIdTask != "-1")
            {
                //Refresh CostCenters list & valor tarefa hora list
                RefreshCostCenterTasksData(true, false);

                if (!isNewTask)
                {
                    // The update audit joins the localized "TaskChanged" text with the
                    // per-language change list. If no compared field changed, that list is empty.
                    string fileString = Shared.Rm_GetString("TaskChanged", "PT") + " " + loginfo;
                    string fileStringEN = Shared.Rm_GetString("TaskChanged", "EN") + " " + loginfoEN;
                    string fileStringFR = Shared.Rm_GetString("TaskChanged", "FR") + " " + loginfoFR;
                    string fileStringES = Shared.Rm_GetString("TaskChanged", "ES") + " " + loginfoES;
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeUpdate, fileString, fileStringEN, fileStringFR, fileStringES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    // A successful save passes "TaskManagementList.aspx" as the third ShowAlertBox
                    // argument, while warnings and errors pass an empty string.
                    ShowAlertBox(Resources.Localization.Resx.TaskUpdateSuccessfully, "Success", "TaskManagementList.aspx");
                }
                else
                {
                    // For a new task the audit holds a summary of the saved values separated by
                    // semicolons. The same summary is used in all four languages, and only the
                    // "TaskCreated" prefix is localized.
                    loginfo = name + 
                        " ; " + code + 
                        " ; " + active.ToString() + 
                        " ; " + barcode +
                        " ; " + minNumberEmployees.ToString() + 
                        " ; " + maxNumberEmployees.ToString() + 
                        " ; " + nameDevice +
                        " ; " + ExpectedHours.ToString() +
                        " ; " + ASPxComboBoxProfile.SelectedItem.Text +
                        " ; " + ASPxComboBoxUnit.SelectedItem.Text +
                        " ; " + ASPxComboBoxIndexType.SelectedItem.Text +
                        ";" + card;

                    string fileString = Shared.Rm_GetString("TaskCreated", "PT") + " " + loginfo;
                    string fileStringEN = Shared.Rm_GetString("TaskCreated", "EN") + " " + loginfo;
                    string fileStringFR = Shared.Rm_GetString("TaskCreated", "FR") + " " + loginfo;
                    string fileStringES = Shared.Rm_GetString("TaskCreated", "ES") + " " + loginfo;
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeCreate, fileString, fileStringEN, fileStringFR, fileStringES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    ShowAlertBox(Resources.Localization.Resx.TaskAddedSuccessfully, "Success", "TaskManagementList.aspx");
                }                    
            }
            else
            {
                // After a failed insert, idTaskManagement still holds "-1", because it was set to
                // the returned "-1", so this test correctly separates a failed insert from a
                // failed update.
                if (idTaskManagement != "-1")
                {
                    ShowAlertBox(Resources.Localization.Resx.ErrorUpdateTask, "Error", "");
                }
                else
                {
                    ShowAlertBox(Resources.Localization.Resx.ErrorAddTask, "Error", "");
                }
            }

        }
        catch (Exception ex)
        {
            // Exceptions that reach this point are only logged, so the user sees no alert.
            track.infrastructure.logging.AppLog.Log.Error("", ex);
        }
    }

    #endregion

    #region ButtonBack_Click
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/TaskManagement/TaskManagementList.aspx");
    }
    #endregion

    #region ASPxButtonGenerateBarcode_Click

    /// <summary>
    /// Fills the barcode box from the task code only when the code is all digits; otherwise the box
    /// is cleared. It uses the same truncate-to-12 and zero-pad steps as the child barcodes, but it
    /// then drops the first character of the result.
    /// </summary>
    protected void ASPxButtonGenerateBarcode_Click(object sender, EventArgs e)
    {
        bool onlyDigits = System.Text.RegularExpressions.Regex.IsMatch(ASPxTextBoxCode.Text, @"^\d+$");

        if (onlyDigits)
        {
            string newBarcode = ASPxTextBoxCode.Text;
            //Truncate to 12 digits
            while (newBarcode.Length > 12) newBarcode = newBarcode.Substring(0, 12);
            //Add prepend Zeros
            while (newBarcode.Length < 12) newBarcode = "0" + newBarcode;
            //Calculate Check Digit
            string newBarcode2 = StringHelper.CalculateBarcodeCheckDigit(newBarcode);

            // For example, code "123" is padded to "000000000123", passed to
            // CalculateBarcodeCheckDigit, and the leading character of the returned string is
            // removed. Child barcodes keep that character.
            ASPxTextBoxBarcodeNumber.Text = newBarcode2.Remove(0, 1);
        }
        else
        {
            ASPxTextBoxBarcodeNumber.Text = "";
        }

    }

    #endregion

    #region ASPxButtonDeletePhoto_Click

    /// <summary>
    /// Clears the shared icon state: the bytes become an empty array rather than null and the name
    /// becomes an empty string. The next save passes these values to AddOrUpdateTaskManagement. The
    /// image URL is also cleared, so no photo is shown.
    /// </summary>
    protected void ASPxButtonDeletePhoto_Click(object sender, EventArgs e)
    {
        iconFileBytes = new byte[0];
        iconFileName = "";
        iconPath = "";
        ASPxImagePhoto.ImageUrl = iconPath;
        ASPxImagePhoto.DataBind();
    }

    /// <summary>
    /// Stores the uploaded file's name and raw bytes as the icon state for the next save. It also
    /// writes a scaled JPEG to IconsPath under that same name, whatever its extension, so the
    /// preview can be served from IconsUrl.
    /// </summary>
    protected void UploadControl_FileUploadComplete(object sender, DevExpress.Web.FileUploadCompleteEventArgs e)
    {
        // Path.GetFileName removes any directory part the client sent, so the file is always
        // written directly inside IconsPath.
        iconFileName = System.IO.Path.GetFileName(e.UploadedFile.FileName);
        // The saved bytes are the original upload, not the scaled image written to disk.
        // BindDetails scales them again when the task is next opened.
        iconFileBytes = e.UploadedFile.FileBytes;

        string newPath = System.IO.Path.Combine(TimeTrackLogic.IconsPath, iconFileName);
        System.Drawing.Bitmap image = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(e.UploadedFile.FileContent));
        bool smallFile;
        System.Drawing.Bitmap newImage = track.infrastructure.export.Helpers.ImageHelper.ScaleImage(image, out smallFile);
        newImage.Save(newPath, System.Drawing.Imaging.ImageFormat.Jpeg);

        string fn;
        // Same GUID-based "r" query value as in BindDetails, so each upload gives a new URL even
        // when the file name is reused.
        Guid rn = Guid.NewGuid();
        fn = System.Convert.ToBase64String(rn.ToByteArray());
        fn = fn.Replace("=", "");
        fn = fn.Replace("+", "");
        iconPath = TimeTrackLogic.IconsUrl + iconFileName + "?r=" + fn;
        ASPxImagePhoto.ImageUrl = iconPath;
        ASPxImagePhoto.DataBind();

        // The new URL is returned as the upload callback data, where the client-side handler can
        // pick it up to refresh the preview.
        e.CallbackData = iconPath;
    }

    #endregion

    #endregion
}
