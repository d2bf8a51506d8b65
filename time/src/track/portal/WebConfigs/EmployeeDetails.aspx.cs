/*
 * Handles the server-side events of the employee detail page, and all of them read and write the
 * shared EmployeeAggregate. Saving checks permissions, validates the form, and then adds or
 * updates the employee record. When approval is not granted, it stores a pending record or a
 * pending copy instead. It then writes the related rows: photo, parameters, QR code, access
 * groups, tags and user. Other handlers delete the photo or biometric data, anonymise the employee
 * for deletion, step to the next or previous employee, enable or disable selection lists, and
 * insert or delete parallel contracts. Each data change goes through
 * TimeTrackLogic.Logic.CrudService.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.export.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System.Text.RegularExpressions;
using track.application.Logic;

    /// <summary>
    /// Detail Module
    /// </summary>
    public partial class EmployeeDetails : BasePageExtended
    {
        #region Events

        /// <summary>
        /// Runs the whole save in a fixed order: permission check, field validation, uniqueness
        /// checks, password checks, copying the UI into the aggregate, writing the employee row,
        /// and finally the related tables. Any failed check shows an alert and returns before
        /// anything is written.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // A missing idEmployee or the value "-1" means a new employee is being created. The
            // value "mine" (next line) means users are editing their own record. Any other value
            // means another employee is being edited.
            bool hasEmptyID = Request.QueryString["idEmployee"] == null || Request.QueryString["idEmployee"].ToString() == "-1";
            bool loadMine = Request.QueryString["idEmployee"] != null && Request.QueryString["idEmployee"].ToString() == "mine";
            // Each of the three modes needs its own function. Create needs EmployeesCreate,
            // editing another employee needs EmployeesUpdate, and "mine" needs PersonalInfo. For
            // example, idEmployee=mine without PersonalInfo shows the alert and redirects to
            // HomeUrl. hasEmptyID and loadMine cannot both be true, so exactly one clause can
            // apply.
            if (!TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesCreate) && hasEmptyID
                   || !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalEmployeesUpdate) && !hasEmptyID && !loadMine
                   || !TimeTrackLogic.Logic.FunctionExists(AppIdentifiers.idFunctionstimetrackPortalPersonalInfo) && loadMine)
            {
                ShowAlertBox(Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }
            // Number is checked before name, so only the first empty field is reported on a given
            // click.
            if (ASPxSpinEditNumber.Text == "")
            {
                ShowAlertBox(Resx.YouHaveToFillInTheNumberField, "Warning");
            }
            else if (ASPxTextBoxName.Text == "")
            {
                ShowAlertBox(Resx.YouHaveToFillInTheNameField, "Warning");
            }
            else
            {
                // Looks the number up in the cached Employees list. A match with the same
                // IdEmployees is the record being edited, so resaving an unchanged number passes.
                // For example, if employee A has number 12 and a new employee is also given 12,
                // the match is A, the ids differ, and the save stops with an error.
                EmployeeDto verifyEmployeeIfExists = TimeTrackLogic.Logic
                        .AuxiliarTables.Employees
                        .FirstOrDefault(x => x.Number == (ASPxSpinEditNumber.Value.GetInt()));
                if(verifyEmployeeIfExists != null
                    && verifyEmployeeIfExists.IdEmployees != EmployeeAggregate.Employee.IdEmployees)
                {
                    ShowAlertBox(Resx.EmployeeNumberAlreadyExists, "Error");
                    return;
                }
                // The device number is checked only when it has text, so any number of employees
                // may leave it empty. The same-id exception as above applies.
                if (!string.IsNullOrEmpty(ASPxTextBoxDeviceNumber.Text))
                {
                    verifyEmployeeIfExists = TimeTrackLogic.Logic
                    .AuxiliarTables.Employees
                    .FirstOrDefault(x => x.DeviceNumber == ASPxTextBoxDeviceNumber.Text);
                    if (verifyEmployeeIfExists != null
                   && verifyEmployeeIfExists.IdEmployees != EmployeeAggregate.Employee.IdEmployees)
                    {
                        ShowAlertBox(Resx.TerminalNumberAlreadyExists, "Error");
                        return;
                    }
                }
                #region Validate Password
                // Password validation differs by whether the aggregate already holds a user.
                if (EmployeeAggregate.User != null)
                {
                    // Validation runs only when both UP and UPR have text. If either is blank, the
                    // save continues without a password check.
                    if(ASPxTextBoxUP.Text.CompareTo(string.Empty)!=0 && ASPxTextBoxUPR.Text.CompareTo(string.Empty) != 0)
                    {
                        // On a mismatch both boxes are cleared, so the user has to type the
                        // password twice again.
                        if(ASPxTextBoxUP.Text.CompareTo(ASPxTextBoxUPR.Text) != 0)
                        {
                            ASPxTextBoxUP.Text = string.Empty;
                            ASPxTextBoxUPR.Text = string.Empty;
                            ShowAlertBox(Resx.ThePasswordsDoNotMatch, "Warning");
                            return;
                        }
                        // The pattern comes from portal parameters. Regex.IsMatch succeeds if the
                        // pattern matches anywhere in the text, unless the pattern itself is
                        // anchored.
                        Regex regex = new Regex(TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex);
                        if(!regex.IsMatch(ASPxTextBoxUP.Text))
                            {
                            ASPxTextBoxUP.Text = string.Empty;
                            ASPxTextBoxUPR.Text = string.Empty;
                            ShowAlertBox(Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "Warning");
                            return;
                        }
                    }
                }
                else
                {
                    // Without an existing user, the gate tests UP and U for text. The UP/UPR
                    // comparison and the regex check then follow exactly as in the branch above.
                    if (ASPxTextBoxUP.Text.CompareTo(string.Empty) != 0 &&  ASPxTextBoxU.Text.CompareTo(string.Empty) != 0)
                    {
                        if (ASPxTextBoxUP.Text.CompareTo(ASPxTextBoxUPR.Text) != 0)
                        {
                            ASPxTextBoxUP.Text = string.Empty;
                            ASPxTextBoxUPR.Text = string.Empty;
                            ShowAlertBox(Resx.ThePasswordsDoNotMatch, "Warning");
                            return;
                        }
                        Regex regex = new Regex(TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex);
                        if (!regex.IsMatch(ASPxTextBoxUP.Text))
                        {
                            ASPxTextBoxUP.Text = string.Empty;
                            ASPxTextBoxUPR.Text = string.Empty;
                            ShowAlertBox(Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "Warning");
                            return;
                        }
                    }
                }
                #endregion  Validate Password
                       
                // These two calls run only after every check has passed. They come before the
                // persistence branch below, which writes EmployeeAggregate.Employee and later
                // EmployeeAggregate.EmployeeParameters.
                SaveEmployeeDetails();

                #region in Employee Parameter

                ApplyUiToEmployeeParameters();

                #endregion

                // Becomes true once the employee row is added, updated, or stored as a pending
                // copy. It gates every related-table write below, so a failed add leaves photo,
                // QR, groups and tags untouched.
                bool flag = false;
                #region Employee

                if (EmployeeAggregate.IsNew)
                {
                    #region NEW EMPLOYEE
                    // Asks the approval logic whether this creation is approved for the acting
                    // user, using that user's AutomaticApproval setting. When it is not approved,
                    // the new employee is stored with TypeOfApproval PendingNew instead of being
                    // left out.
                    bool CheckApprovedOrNot = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("newEmployee", EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, insert: false);
                    if (!CheckApprovedOrNot)
                    {
                        EmployeeAggregate.Employee.TypeOfApproval = (int)EmployeeTypeOfApprovalParameterEnum.PendingNew;
                    }
                    // Add reports success as a bool. On failure only the error alert is shown and
                    // flag stays false.
                    if (TimeTrackLogic.Logic.CrudService.Add<EmployeeDto>(EmployeeAggregate.Employee))
                    {
                        // Approval and tracking entries are written only for a creation that still
                        // awaits approval. Approved creations skip them.
                        bool flag2 = !CheckApprovedOrNot;
                        if (flag2)
                        {
                            TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("newEmployee", EmployeeAggregate.Employee.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, EmployeeAggregate.Employee.IdEmployees, CheckApprovedOrNot, isToApprove: false);
                            TimeTrackLogic.Logic.Core.CheckTrackingRequests(EmployeeAggregate.Employee.IdEmployees, "newEmployee", EmployeeAggregate.Employee.IdEmployees, CheckApprovedOrNot, delete: false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                        }
                        //  Create or Update Data Vacations to Year in Employees
                        TimeTrackLogic.Logic.Core.CalcVacationsResume(EmployeeAggregate.Employee.IdEmployees, DateTime.Now.Year);
                         //  Create Default Profiles to Employee
                        if(TimeTrackLogic.Logic.Parameters.ParametersDto.DefaultSchedule != "")
                        {
                            // No profile is attached when DefaultSchedule is empty or equals the
                            // idProfile identifier. A value that does not parse as a Guid is also
                            // skipped silently by TryParse.
                            if(TimeTrackLogic.Logic.Parameters.ParametersDto.DefaultSchedule != AppIdentifiers.idProfile.ToString())
                            {
                                if(Guid.TryParse(TimeTrackLogic.Logic.Parameters.ParametersDto.DefaultSchedule,out Guid idProfile))
                                {
                                    // The default profile starts at midnight of the next day and
                                    // runs until the fixed end given by the literal. For example,
                                    // saving in the afternoon still starts the profile at the
                                    // following midnight.
                                    TimeTrackLogic.Logic.CrudService.Add<EmployeeProfileDto>(new EmployeeProfileDto
                                    {
                                        IdEmployee = EmployeeAggregate.IdEmployees,
                                        IdProfile = idProfile,
                                        DataInit = DateTime.Now.Date.AddDays(1),
                                        DataEnd = new DateTime(2100, 12, 31, 23, 59, 59)
                                    });
                                }
                            }
                        }
                        flag = true;
                    }
                    else
                    {
                        ShowAlertBox(Resx.ErrorChangingTheData, "Error");
                    }

                    #endregion
                }
                else
                {
                    #region EDIT EMPLOYEE

                    // Editing runs the same approval check, keyed "editEmployee".
                    bool approval = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("editEmployee", EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, insert: false);
                    
                    if (approval)
                    {
                        // When approved, the row is updated in place. A failed Update leaves flag
                        // false, so none of the related data below is written and no message is
                        // shown.
                        if (TimeTrackLogic.Logic.CrudService.Update<EmployeeDto>(EmployeeAggregate.Employee))
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        // When not approved, the original row is left as it is. A deep copy with a
                        // fresh Guid and TypeOfApproval PendingModification is added as a separate
                        // row, and the tracking request refers to the original id. The
                        // related-table writes below still use EmployeeAggregate.IdEmployees.
                        EmployeeDto model = EmployeeAggregate.Employee.DeepCopy();
                        model.IdEmployees = Guid.NewGuid();
                        model.TypeOfApproval = (int)EmployeeTypeOfApprovalParameterEnum.PendingModification;
                        TimeTrackLogic.Logic.CrudService.Add(model);
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(EmployeeAggregate.Employee.IdEmployees, "editEmployee", EmployeeAggregate.Employee.IdEmployees, approval, delete: false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                        flag = true;
                    }
                    #endregion
                }
                #endregion

                #region Tables relationship

                if (flag)
                {
                    #region Photo

                    // sessionPhotoChanged and sessionPhotoFileName carry the uploaded photo
                    // between requests. The file is read from PicturesPath under that name and
                    // converted to bytes.
                    if (sessionPhotoChanged)
                    {
                        if (sessionPhotoFileName != string.Empty)
                        {
                            byte[] imageBytes = ImageHelper.Bitmap2Bytes(DevExpress.Utils.Controls.ImageHelper.LoadImageFromFileEx(System.IO.Path.Combine(TimeTrackLogic.PicturesPath, sessionPhotoFileName)) as Bitmap);

                            // A new employee cannot have a stored picture yet, so the lookup is
                            // skipped. Existing employees reuse their first picture row, if any.
                            EmployeePictureDto employeePictureDto = ((!EmployeeAggregate.IsNew)
                                ? TimeTrackLogic.Logic.CrudService.GetByColumn<EmployeePictureDto>(EmployeeAggregate.Employee.IdEmployees, "idEmployee").FirstOrDefault()
                                : null);
                            // No picture row yet means one is added. Otherwise the bytes and name
                            // of the existing row are overwritten.
                            if (employeePictureDto == null)
                            {
                                employeePictureDto = new EmployeePictureDto
                                {
                                    IdEmployee = EmployeeAggregate.IdEmployees,
                                    ImageBytes = imageBytes,
                                    ImageName = sessionPhotoFileName
                                };
                                TimeTrackLogic.Logic.CrudService.Add(employeePictureDto);
                            }
                            else
                            {
                                employeePictureDto.ImageBytes = imageBytes;
                                employeePictureDto.ImageName = sessionPhotoFileName;
                                TimeTrackLogic.Logic.CrudService.Update(employeePictureDto);
                            }
                        }
                    }

                    #endregion

                    #region EmployeeParameters

                    // Parameters are saved with the employee for context, then the cached employee
                    // and department data are refreshed.
                    TimeTrackLogic.Logic.Core.SaveEmployeeParametersDto(EmployeeAggregate.EmployeeParameters, EmployeeAggregate.Employee);
                    RefreshEmployeesDepartmentsData(true, true);
                    #endregion

                    #region Employees QRCode
                    // The trimmed box text decides the outcome. Non-empty text creates or replaces
                    // a QR record, and empty text deletes every stored QR record for the employee.
                    string qrCodeText = ASPxTextBoxQrCode.Text.Trim();
                    if (!string.IsNullOrEmpty(qrCodeText))
                    {
                        QRCodeGenerator qrGenerator = new QRCodeGenerator();
                        // Builds the QR image at error-correction level Q with 8 pixels per
                        // module. The image is produced even when the stored text turns out to be
                        // unchanged.
                        QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrCodeText, QRCodeGenerator.ECCLevel.Q);
                        QRCode qrCode = new QRCode(qrCodeData);
                        System.Drawing.Bitmap qrCodeImage = qrCode.GetGraphic(8);
                        // With no stored QR record, a new one is added with the text as ImageName.
                        if (EmployeeAggregate.EmployeeQRCodeList == null || EmployeeAggregate.EmployeeQRCodeList.Count == 0)
                        {
                            // Add a new 
                            EmployeeQRCodeDto newRecord = new EmployeeQRCodeDto
                            {
                                IdEmployees = EmployeeAggregate.IdEmployees,
                                ImageName = qrCodeText,
                                ImageBytes = ImageHelper.Bitmap2Bytes(qrCodeImage),
                            };

                            TimeTrackLogic.Logic.CrudService.Add(newRecord);
                        }
                        else
                        {
                            // Only the first stored record is compared. It is rewritten only when
                            // its text differs, so resaving the same text writes nothing.
                            var existingRecord = EmployeeAggregate.EmployeeQRCodeList.FirstOrDefault();
                            if(existingRecord.ImageName != qrCodeText)
                            {
                                // Update
                                existingRecord.ImageName = qrCodeText;
                                existingRecord.ImageBytes = ImageHelper.Bitmap2Bytes(qrCodeImage);
                                TimeTrackLogic.Logic.CrudService.Update(existingRecord);
                            }
                        }
                    }
                    else
                    {
                        // Check if is deleted
                        if (EmployeeAggregate.EmployeeQRCodeList != null
                            && EmployeeAggregate.EmployeeQRCodeList.Count > 0)
                        {
                            var existingRecord = EmployeeAggregate.EmployeeQRCodeList;
                            foreach (var existingRecord2  in existingRecord)
                            {
                                TimeTrackLogic.Logic.CrudService.Delete<EmployeeQRCodeDto>(existingRecord2.IdEmployeesQRCode);
                            }
                        }
                    }
                    #endregion
                    
                    #region Access Groups
                    // Access groups are synchronised as a set difference between the list box
                    // selection and the aggregate's GroupList. If the list box is not found, the
                    // step is skipped.
                    ASPxListBox listBoxAccessGroup = GetListBoxAccessGroup();
                    if(listBoxAccessGroup!=null)
                    {
                        HashSet<Guid> newGroupSet;

                        // Item values arrive either as Guids or as text. Text goes through
                        // Guid.Parse, which throws FormatException on a value that is not a Guid.
                        if (listBoxAccessGroup.ValueType == typeof(Guid))
                        {
                            newGroupSet = new HashSet<Guid>(
                                listBoxAccessGroup.SelectedItems
                                    .Cast<ListEditItem>().
                                    Select(i => (Guid)i.Value)
                            );
                        }
                        else
                        {
                            newGroupSet = new HashSet<Guid>(
                                listBoxAccessGroup.SelectedItems
                                    .Cast<ListEditItem>().Select(i => Guid.Parse(i.Value.ToString()))
                            );
                        }
                        // Computes what to add and remove. For example, stored {A,B} and selected
                        // {B,C} add C and remove A, and B is left untouched.
                        var oldGroupSet = new HashSet<Guid>(EmployeeAggregate.GroupList.Select(x => x.IdGroups));
                        var toAdd = newGroupSet.Except(oldGroupSet);
                        var toRemove = oldGroupSet.Except(newGroupSet);

                        foreach (var groupId in toAdd)
                        {
                            TimeTrackLogic.Logic.CrudService.Add(new GroupEmployeeDto {
                                IdEmployees = EmployeeAggregate.IdEmployees,
                                IdGroups = groupId 
                            });
                        }
                        foreach(var groupId in toRemove)
                        {
                            // A link row is removed by matching both idEmployees and idGroups, so
                            // only this employee's membership in that group is deleted.
                            TimeTrackLogic.Logic.CrudService.DeleteByColumns<GroupEmployeeDto>(new Dictionary<string, object>
                            { {"idEmployees",EmployeeAggregate.IdEmployees }, {"idGroups",groupId}});
                        }
                    }
                    #endregion

                    #region Employee Tags
                    // Tags follow the same pattern as the QR code. Non-empty text creates the
                    // first tag or renames it, and empty text deletes every stored tag.
                    string RFID = ASPxTextBoxTag.Text.Trim();
                    if (!string.IsNullOrEmpty(RFID))
                    {
                        if (EmployeeAggregate.TagList == null || EmployeeAggregate.TagList.Count == 0)
                        {
                            // Add a new 
                            TimeTrackLogic.Logic.CrudService.Add(new TagDto
                            {
                                IdEmployees = EmployeeAggregate.IdEmployees,
                                Number = RFID
                            });
                        }
                        else
                        {
                            var existingRecord = EmployeeAggregate.TagList.FirstOrDefault();
                            // Only the first tag is compared and updated. Any further tags in
                            // TagList are left as they are.
                            if (existingRecord.Number != RFID)
                            {
                                // Update
                                existingRecord.Number = RFID;
                                TimeTrackLogic.Logic.CrudService.Update(existingRecord);
                            }
                        }
                    }
                    else
                    {
                        // Check if is deleted
                        if (EmployeeAggregate.TagList != null
                            && EmployeeAggregate.TagList.Count > 0)
                        {
                            var existingRecord = EmployeeAggregate.TagList;
                            foreach (var existingRecord2 in existingRecord)
                            {
                                TimeTrackLogic.Logic.CrudService.Delete<TagDto>(existingRecord2.IdTag);
                            }
                        }
                    }
                    #endregion
                    #region Return
                    // For another employee, the outcome of ProcessUser picks the message. A new
                    // employee is redirected back to this page with its new id, and an edit
                    // returns to the list.
                    if(!EmployeeAggregate.EmployeeMine)
                    {
                        
                        if (ProcessUser())
                        {
                            ShowAlertBox(Resx.SuccessfullyUpdatedEmployee, "Success", EmployeeAggregate.IsNew ? "EmployeeDetails.aspx?idEmployee=" + EmployeeAggregate.IdEmployees.ToString() : "EmployeeList.aspx");
                        }
                        else
                        {
                            ShowAlertBox(Resx.ErrorProcessingUserCheckTheDataEnteredInTheUserDataTab, "Error");
                        }
                    }
                    else
                    {
                        // When users save their own record, a success message is shown. A second
                        // notice asking for proof at human resources follows when
                        // PortalShowInfoHumanResources is set.
                        ShowAlertBox(Resx.DataSavedSuccessfully, "Success");
                        // Verify if we need to show the messages to the Employee
                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalShowInfoHumanResources)
                        {
                            ShowAlertBox(Resx.ItWillBeNecessaryToPresentTheRespectiveProofInTheHumanResourcesToValidateTheRequestedChanges, "Info");
                        }
                    }
                    #endregion
                }

                #endregion
            }
        }

        /// <summary>
        /// Returns to the employee list without saving.
        /// </summary>
        protected void ButtonBack_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect("../Employees/EmployeeList.aspx");
        }

        /// <summary>
        /// Only a stored employee can have a picture. Deletion matches the idEmployee column, then
        /// shows the default image and records its file name as the current photo name.
        /// </summary>
        protected void ASPxButtonDeletePhoto_Click(object sender, EventArgs e)
        {
            if (!EmployeeAggregate.IsNew)
            {
                TimeTrackLogic.Logic.CrudService.DeleteByColumn<EmployeePictureDto>(EmployeeAggregate.IdEmployees, "idEmployee");
                ShowAlertBox(string.Format(Resx.DeletedSuccessfullyPersonalized, Resx.Photo), "Success");
                ASPxImagePhoto.ImageUrl = "../Content/Images/svg/Imagem_default.svg";

                sessionPhotoFileName = "Imagem_default.svg";
            }
        }

        /// <summary>
        /// Deletion is an anonymising update, not a row removal. Users with AdminApprovalBool skip
        /// the approval check, so approval stays true for them.
        /// </summary>
        protected void ASPxButtonDeletePersonalData_Click(object sender, EventArgs e)
        {
            try
            {
                bool approval = true;
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                {
                    approval = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("deleteEmployee", EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, insert:false);
                }
                if (approval)
                {
                    // Overwrites the identifying fields with fixed values, disables access, marks
                    // the record old and deleted, and moves it to the idDepartment identifier's
                    // department. It then saves and refreshes the cached data.
                    EmployeeAggregate.Employee.DeletedAt = DateTime.Now;
                    EmployeeAggregate.Employee.Number =  999999999;
                    EmployeeAggregate.Employee.Name = "DELETED";
                    EmployeeAggregate.Employee.Enable = false;
                    EmployeeAggregate.Employee.OldEmployee = true;
                    EmployeeAggregate.Employee.Deleted = true;
                    EmployeeAggregate.Employee.HasAccess = false;
                    EmployeeAggregate.Employee.TypeOfApproval = (int)EmployeeTypeOfApprovalParameterEnum.NoApproval;
                    EmployeeAggregate.Employee.DateBirth = "kZpg+vsbnytz4aVahpE89IfYnvSUzFoJurs81fQuaBI=";
                    EmployeeAggregate.Employee.IdDepartment = AppIdentifiers.idDepartment;
                    TimeTrackLogic.Logic.CrudService.Update(EmployeeAggregate.Employee);
                    ShowAlertBox(Resx.EmployeeDeleteWithSuccess, "Success", "EmployeeList.aspx");
                    RefreshEmployeesDepartmentsData(true, true);
                }
                else
                {
                    // When not approved, only TypeOfApproval is set to PendingRemove and saved. An
                    // approval entry (isToApprove true) and a tracking request are then recorded.
                    EmployeeAggregate.Employee.TypeOfApproval = (int)EmployeeTypeOfApprovalParameterEnum.PendingRemove;
                    TimeTrackLogic.Logic.CrudService.Update(EmployeeAggregate.Employee);
                    TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("deleteEmployee", EmployeeAggregate.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, EmployeeAggregate.IdEmployees, approval, isToApprove: true);
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(EmployeeAggregate.IdEmployees, "deleteEmployee", EmployeeAggregate.IdEmployees, approval, delete: false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                    ShowAlertBox(Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Success");
                }
            }
            catch(Exception ex)
            {
                // Any exception is logged with an empty message and no alert is shown.
                AppLog.Log.Error("", ex);
            }
        }

        #region Employee Details Parametros
        /// <summary>
        /// Switching between shared and employee-specific parameters only reapplies the parameter
        /// configuration.
        /// </summary>
        protected void ASPxCheckBoxDifferParameters_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParametersConfigurations();
        }
        /// <summary>
        /// Switching the package option only reapplies the package-hours configuration.
        /// </summary>
        protected void ASPxCheckBoxPackageDiffer_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePackageHoursConfigurations();
        }
        #endregion
        #region Extra Specific

        /// <summary>
        /// Deletes every fingerprint row whose idEmployees column matches. The bool result picks
        /// the success or error message, and nothing happens for an unsaved employee.
        /// </summary>
        protected void ASPxButtonDeleteFingerPrints_Click(object sender, EventArgs e)
        {
            if (!EmployeeAggregate.IsNew)
            {
                bool flag = TimeTrackLogic.Logic.CrudService.DeleteByColumn<EmployeeFingerPrintDto>(EmployeeAggregate.IdEmployees, "idEmployees");
                if (flag)
                {
                    ShowAlertBox(string.Format(Resx.FingerprintsSuccessfullyDeleted), "Success");
                }
                else
                {
                    ShowAlertBox(string.Format(Resx.ErrorDeletingFingerprints), "Error");
                }
            }
        }

        /// <summary>
        /// Same pattern as the fingerprints, applied to face rows.
        /// </summary>
        protected void ASPxButtonDeleteFaces_Click(object sender, EventArgs e)
        {
            if (!EmployeeAggregate.IsNew)
            {
                bool flag = TimeTrackLogic.Logic.CrudService.DeleteByColumn<EmployeeFaceDto>(EmployeeAggregate.IdEmployees, "idEmployees");
                if (flag)
                {
                    ShowAlertBox(string.Format(Resx.FacesSuccessfullyDeleted), "Success");
                }
                else
                {
                    ShowAlertBox(string.Format(Resx.ErrorDeletingFaces), "Error");
                }
            }
        }

        /// <summary>
        /// Next
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ASPxButtonForward_Click(object sender, EventArgs e)
        {
            try
            {
                // Finds the displayed employee by number in the enabled list and moves to the next
                // entry. For example, numbers [3,7,9] with 7 shown give index 1, which redirects
                // to the employee numbered 9. A number that is not in the list (index -1) or the
                // last entry does nothing.
                var empList = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;
                var currentNumber = ASPxSpinEditNumber.Value.GetInt();

                int currentIndex = empList.FindIndex(x => x.Number == currentNumber);

                if (currentIndex >= 0 && currentIndex + 1 < empList.Count)
                {
                    string idEmployee = empList[currentIndex + 1].IdEmployees.ToString();
                    // Response.Redirect ends the request by throwing ThreadAbortException. The
                    // empty catch below keeps that from being logged as an error.
                    Response.Redirect($"~/Employees/EmployeeDetails.aspx?idEmployee={idEmployee}");
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error on Detail Employees - ASPxButtonForward_Click!", ex);
            }
        }

        /// <summary>
        /// Moves to the previous entry, searching the full AuxiliarTables.Employees list rather
        /// than the enabled list. For example, [3,7,9] with 7 shown redirects to 3. Index 0 or a
        /// number that is not found does nothing.
        /// </summary>
        protected void ASPxButton34_Click(object sender, EventArgs e)
        {
            try
            {
                var empList = TimeTrackLogic.Logic.AuxiliarTables.Employees;
                var currentNumber = ASPxSpinEditNumber.Value.GetInt();

                int currentIndex = empList.FindIndex(x => x.Number == currentNumber);

                if (currentIndex > 0)
                {
                    string idEmployee = empList[currentIndex - 1].IdEmployees.ToString();
                    Response.Redirect($"~/Employees/EmployeeDetails.aspx?idEmployee={idEmployee}");
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error on Detail Employees - ASPxButtonBack_Click!", ex);
            }
        }
        #endregion Extra Specific


        protected void ASPxCheckBoxAllReasonsAvailable_CheckedChanged(object sender, EventArgs e)
        {
            // With all reasons allowed, the reason list box is disabled. A missing list box is
            // ignored.
            ASPxListBox listBoxUserReasons = GetListBoxUserReason();
            if (listBoxUserReasons != null) {
                listBoxUserReasons.Enabled = !ASPxCheckBoxAllReasonsAvailable.Checked;
            }
        }

        protected void ASPxButtonConvertLast6_Click(object sender, EventArgs e)
        {
            
        }

        protected void ASPxCheckBoxallSectorsAvailable_CheckedChanged(object sender, EventArgs e)
        {
            // With all sectors allowed, the sector list box is disabled. A missing list box is
            // ignored.
            ASPxListBox listBoxUserSectors = GetListBoxUsersSectors();
            if (listBoxUserSectors != null)
            {
                listBoxUserSectors.Enabled = !ASPxCheckBoxallSectorsAvailable.Checked;
            }
        }

        protected void ASPxCheckBoxallScalesAvailable_CheckedChanged(object sender, EventArgs e)
        {
            // With all scales allowed, the scale list box is disabled. A missing list box is
            // ignored.
            ASPxListBox listBoxUserScales = GetListBoxUsersScales();
            if (listBoxUserScales != null)
            {
                listBoxUserScales.Enabled = !ASPxCheckBoxallScalesAvailable.Checked;
            }
        }

        #region Face Referencies
        /// <summary>
        /// Same delete pattern as the fingerprints, applied to visible-light face rows, with the
        /// generic deleted or error message.
        /// </summary>
        protected void ASPxButtonDeleteFacesv2_Click(object sender, EventArgs e)
        {
            if (!EmployeeAggregate.IsNew)
            {
                bool flag = TimeTrackLogic.Logic.CrudService.DeleteByColumn<EmployeeFaceVisibleLightDto>(EmployeeAggregate.IdEmployees, "idEmployees");
                if (flag)
                {
                    ShowAlertBox(string.Format(Resx.SuccessfullyDeleted), "Success");
                }
                else
                {
                    ShowAlertBox(string.Format(Resx.ErrorDeleting), "Error");
                }
            }
        }
        #endregion
        #region Bio Referencies
        /// <summary>
        /// Same delete pattern, applied to the employee's device photo rows.
        /// </summary>
        protected void ASPxButtonDeleteDevicePhoto_Click(object sender, EventArgs e)
        {
            if (!EmployeeAggregate.IsNew)
            {
                bool flag = TimeTrackLogic.Logic.CrudService.DeleteByColumn<EmployeeBioPhotoDto>(EmployeeAggregate.IdEmployees, "idEmployees");
                if (flag)
                {
                    ShowAlertBox(string.Format(Resx.SuccessfullyDeleted), "Success");
                }
                else
                {
                    ShowAlertBox(string.Format(Resx.ErrorDeleting), "Error");
                }
            }
        }
        #endregion

        #region Palm Reference
        /// <summary>
        /// Same delete pattern, applied to the employee's palm rows.
        /// </summary>
        protected void ASPxButtonDeletePalm_Click(object sender, EventArgs e)
        {
            if (!EmployeeAggregate.IsNew)
            {
                bool flag = TimeTrackLogic.Logic.CrudService.DeleteByColumn<PalmDto>(EmployeeAggregate.IdEmployees, "idEmployees");
                if (flag)
                {
                    ShowAlertBox(string.Format(Resx.SuccessfullyDeleted), "Success");
                }
                else
                {
                    ShowAlertBox(string.Format(Resx.ErrorDeleting), "Error");
                }
            }
        }
        #endregion

        #region paralel Contracts Reference
        /// <summary>
        /// IdContract and StartDate are cast directly, so a missing value throws. EndDate is set
        /// only when the grid supplied one.
        /// </summary>
        protected void ASPxGridViewContract_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            var newItem = new EmployeeContractDto
            {
                IdEmployee = EmployeeAggregate.Employee.IdEmployees,
                IdContract = (Guid)e.NewValues["IdContract"],
                StartDate = (DateTime)e.NewValues["StartDate"]
            };
            if(e.NewValues["EndDate"]!=null)
            {
                newItem.EndDate = (DateTime)e.NewValues["EndDate"];
            }
            // The row is written through CrudService and added to the aggregate's list. e.Cancel
            // stops the grid's own insert, CancelEdit closes the edit form, and BindContracts
            // rebinds from the updated list.
            TimeTrackLogic.Logic.CrudService.Add(newItem);
            EmployeeAggregate.EmployeeContractList.Add(newItem);
            e.Cancel = true;
            ASPxGridViewContract.CancelEdit();
            BindContracts();
        }

        protected void ASPxGridViewContract_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            // The grid key is looked up in the cached contract list. If the key is not there,
            // nothing is deleted.
            var rowId = (Guid)e.Keys["IdEmployeeContract"];
            var row = EmployeeAggregate.EmployeeContractList
                                       .FirstOrDefault(x => x.IdEmployeeContract == rowId);

            if (row != null)
            {
                // The row leaves the cached list only when the database delete succeeds, so the
                // rebind shows the true state. The grid's own delete is always cancelled.
                if (TimeTrackLogic.Logic.CrudService.Delete<EmployeeContractDto>(rowId))
                    EmployeeAggregate.EmployeeContractList.Remove(row);
            }

            e.Cancel = true;
            BindContracts();
        }

        #endregion Paralel COntracts

        #endregion
    }
