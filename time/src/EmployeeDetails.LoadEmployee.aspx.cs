/*
 * Fills every control of the employee details form from the already loaded EmployeeAggregate and
 * writes nothing back to it. It runs in a fixed order: the department tree first, then the
 * employee's own fields (mostly the decrypted properties), then the hour package and movement
 * settings from EmployeeParameters, each block followed by its Update…Configurations call. After
 * that it loads the photo, runs the chain of Bind… calls for the related lists, and ends with the
 * package balance, the HR fields, the first QR code and tag, and the access group selection. Along
 * the way it sets the page fields photo and sessionPhotoFileName.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Helpers;
using track.domain.Entities;
using track.infrastructure.export.Helpers;
using static track.infrastructure.logging.AppLog;
using track.resources.Resources.Localization;
using track.infrastructure.logging;


public partial class EmployeeDetails : BasePageExtended
{
    #region Load EmployeeDetails

    /// <summary>
    /// Needs EmployeeAggregate with Employee, Department and EmployeeParameters loaded beforehand;
    /// a missing part makes the first line that reads it throw. Returns nothing: every result lands
    /// in a control or a page field.
    /// </summary>
    private void LoadEmployeeDetails()
    {
        // One try wraps the whole method. Any exception ends the load at the line that threw:
        // controls after it keep their previous values, none of the Bind… calls run, and the only
        // trace is the log entry in the catch at the bottom.
        try
        {
            // Focuses the tree on the employee's department by id and shows its name.
            SelectionTree.SetFocusedNode(EmployeeAggregate.Department.IdDepartment, EmployeeAggregate.Department.Name);
            
            ASPxTextBoxNumberProfessionalSituation.Text = EmployeeAggregate.Employee.NumberProfessionalSituationDecrypt;
            ASPxTextBoxProfessionalSituation.Text = EmployeeAggregate.Employee.ProfessionalSituationDecrypt;
            ASPxDateEditPublicFunctionJoinDate.Date = EmployeeAggregate.Employee.PublicFunctionJoinDateDecrypt;
            ASPxSpinEditNumber.Value = EmployeeAggregate.Employee.Number;
            ASPxTextBoxName.Text = EmployeeAggregate.Employee.Name;
            ASPxMemoNotes.Text = EmployeeAggregate.Employee.NotesDecrypt;
            ASPxDateEditDateBirth.Date = EmployeeAggregate.Employee.DateBirthDecrypt;
            ASPxDateEditEntryDate.Date = EmployeeAggregate.Employee.JoinDateDecrypt;
            ASPxDateEditExitDate.Date = EmployeeAggregate.Employee.ExitDateDecrypt;
            // A null A1 (what the save stores for an empty date) shows as an empty date.
            ASPxDateEditA1.Date = EmployeeAggregate.Employee.A1 ?? DateTime.MinValue;
            // Only the identity ticket, passport and fiscal numbers go through
            // CheckZeroValueAndCorrect; every other text field is shown exactly as decrypted.
            ASPxTextBoxIdentityTicket.Text = CheckZeroValueAndCorrect(EmployeeAggregate.Employee.IdentityTicketDecrypt);
            ASPxTextBoxIdentityTicket2.Text = CheckZeroValueAndCorrect(EmployeeAggregate.Employee.PassportNumberDecrypt);
            ASPxComboBoxIdentityTicketPlace.Value = EmployeeAggregate.Employee.IdentityTicketCity;
            ASPxTextBoxFiscalNumber.Text = CheckZeroValueAndCorrect(EmployeeAggregate.Employee.FiscalNumberDecrypt);
            ASPxMemoAddress.Text = EmployeeAggregate.Employee.AddressDecrypt;
            ASPxTextBoxPostalCode.Text = EmployeeAggregate.Employee.PostalCodeDecrypt;
            ASPxTextBoxHousePhone.Text = EmployeeAggregate.Employee.PersonalHousePhoneDecrypt;
            ASPxTextBoxPersonalEmail.Text = EmployeeAggregate.Employee.PersonalEmailDecrypt;
            // The stored number is used directly as the radio button position, so the item order
            // in the markup must match the stored codes (0 is the first item). An out-of-range
            // number does not select a matching item.
            ASPxRadioButtonListGender.SelectedIndex = EmployeeAggregate.Employee.Gender;
            // A null Deficiency (an employee added by an import) reads as the column's default, 0 (No).
            // IgnoreHolidays and IgnoreExtraHours are read with .Value, so a null in either of them
            // throws. The lunch fields use GetValueOrDefault, so a null there reads as unchecked.
            ASPxRadioButtonListDeficient.SelectedIndex = EmployeeAggregate.Employee.Deficiency.GetValueOrDefault();
            // Same rule as gender: MaritalStatus is a position in the radio list, not a value
            // looked up in it.
            ASPxRadioButtonListMaritalStatus.SelectedIndex = EmployeeAggregate.Employee.MaritalStatus;
            // Age is counted up to now. Service years are counted up to the exit date, or up to now
            // while the exit date is still ahead.
            ASPxLabelAgeShow.Text = MathHelper.CalculateYearsToDate(EmployeeAggregate.Employee.DateBirthDecrypt, DateTime.Now).ToString();
            ASPxLabelServiceShow.Text = MathHelper.CalculateYearsToDate(EmployeeAggregate.Employee.JoinDateDecrypt, EmployeeAggregate.Employee.ExitDateDecrypt < DateTime.Now ? EmployeeAggregate.Employee.ExitDateDecrypt : DateTime.Now).ToString();
            ASPxDateEditIdentityTicketDate.Date = EmployeeAggregate.Employee.IdentityTicketDateDecrypt;
            ASPxComboBoxNationality.Value = EmployeeAggregate.Employee.Nationality;
            ASPxComboBoxPassportCountry.Value = EmployeeAggregate.Employee.PassportCountry;
            ASPxComboBoxCountry.Value = EmployeeAggregate.Employee.Country;
            ASPxTextBoxSocialSecurity.Text = EmployeeAggregate.Employee.SocialSecurityDecrypt;
            // The PIN is read from Password as stored, without a decrypt step like the fields
            // around it.
            ASPxTextBoxPin.Text = EmployeeAggregate.Employee.Password;
            ASPxSpinEditDependenceNumber.Value = EmployeeAggregate.Employee.DependenceNumberDecrypt;
            ASPxTextBoxDeviceName.Text = EmployeeAggregate.Employee.DeviceName;
            ASPxSpinEditChilds.Value = EmployeeAggregate.Employee.VigilantNumber;
            // A device name is made up only when none is stored, so a saved device name always
            // wins over the one built from the employee's name.
            if (ASPxTextBoxDeviceName.Text == string.Empty)
            {
                // Splitting on single spaces keeps empty pieces, which decides the result: "Ana
                // Maria Silva" gives "Ana Silva" and "Ana  Silva" gives "Ana Silva", but "Ana "
                // splits into "Ana" and "" and gives "Ana " with a trailing space.
                var Names = EmployeeAggregate.Employee.Name.Split(new char[] { ' ' });
                if (Names.Length > 1)
                {
                    ASPxTextBoxDeviceName.Text = Names[0] + " " + Names[Names.Length - 1];
                }
                else
                    ASPxTextBoxDeviceName.Text = EmployeeAggregate.Employee.Name;
            }
            ASPxTextBoxDeviceNumber.Text = EmployeeAggregate.Employee.DeviceNumber;
            // The device number is shown read-only on this form.
            ASPxTextBoxDeviceNumber.Enabled = false;
            var PackagePos = "";
            var PackageNeg = "";
            var ListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = "";

            //purely to access the packgage configurations
            ASPxCheckBoxPackageDiffer.Checked = EmployeeAggregate.Employee.DifferentPackageHoursConfigurations==1;
            var HourPackage = EmployeeAggregate.EmployeeParameters;

            ASPxCheckBoxAutoApprove.Checked = HourPackage.HoursPackageAutomaticallyApproved;
            ASPxCheckBoxNegativeValues.Checked = HourPackage.HoursPackageNegativeValues;
            // Pag package +
            SetValuesToDevExpressListBox(ASPxDropDownEditPackagePos, "packagePos", HourPackage.HourPackageDayToUse);
            SetValuesToDevExpressListBox(ASPxDropDownEditPackageNeg, "packageNeg", HourPackage.HourPackageDayToUseNegative);
            SetValuesToDevExpressListBox(ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours, "listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours", HourPackage.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours);
            ASPxCheckBoxPermitDiscount.Checked = HourPackage.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
            ASPxCheckBoxAutoUsePackage.Checked = HourPackage.HourPackageUseAutomaticallyAbsences;
            ASPxCheckBoxAutoUsePackageDelays.Checked = HourPackage.HourPackageUseAutomaticallyDelays;
            ASPxCheckBoxPermitDiscountFullDay.Checked = HourPackage.HourPackagePermitDiscountFullDayOfAbsence;
            ASPxCheckBoxHolidayFullDay.Checked = HourPackage.HourPackageFullDayHoliday;
            // The minute limits and percentages below are written to the spin edits as text
            // through ToString, so the current culture formats them, for example decimal
            // separators.
            ASPxSpinEditMinTime.Text = HourPackage.HourPackageMinDayMinutes.ToString();
            ASPxSpinEditMaxTime.Text = HourPackage.HourPackageMaxDayMinutes.ToString();
            ASPxSpinEditMaxValue.Text = HourPackage.HourPackageMaxMonthMinutes.ToString();
            ASPxSpinEditMinMonth.Text = HourPackage.HourPackageMaxMonthPass.ToString();
            ASPxSpinEditHourPackageMaxQuarterPass.Text = HourPackage.HourPackageMaxQuarterPass.ToString();
            ASPxCheckBoxHourPackageNotCount.Checked = HourPackage.HourPackageNotCountNightWork;
            ASPxSpinEditHourPackageFirstToExtraHours.Text = HourPackage.HourPackageFirstToExtraHours.ToString();
            ASPxSpinEditHourPackageFirstToPackageHours.Text = HourPackage.HourPackageFirstToPackageHours.ToString();
            ASPxSpinEditHoursPackagePercent.Text = HourPackage.HoursPackagePercent.ToString();
            ASPxSpinEditHourPackageMaxDayMinutesNegative.Text = HourPackage.HourPackageMaxDayMinutesNegative.ToString();
            ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text = HourPackage.HourPackageMaxMonthMinutesNegative.ToString();
            ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = HourPackage.HourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToString();
            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Checked = HourPackage.HourPackageOnlyUnroundedTimeOfExtraHoursCounts;
            ASPxSpinEditHourPackageFirstHourPercentage.Text = HourPackage.HourPackageFirstHourPercentage.ToString();
            ASPxSpinEditHourPackageSecondHourPercentage.Text = HourPackage.HourPackageSecondHourPercentage.ToString();
            ASPxSpinEditHourPackageThirdHourPercentage.Text  = HourPackage.HourPackageThirdHourPercentage.ToString();
            ASPxSpinEditHourPackageSaturdayPercentage.Text =  HourPackage.HourPackageSaturdayPercentage.ToString();
            ASPxSpinEditHourPackageSundayPercentage.Text = HourPackage.HourPackageSundayPercentage.ToString();
            ASPxSpinEditHourPackageHolidayPercentage.Text = HourPackage.HourPackageHolidayPercentage.ToString();
            ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked = HourPackage.HourPackageNeedEmployeeJustification;
            ASPxSpinEditHourPackageHolidayFixedValue.Text = HourPackage.HourPackageHolidayFixedValue.ToString();
            ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text = HourPackage.HourPackageHolidayMinTimeToUseFixedValue.ToString();

            //Continua pag
            ASPxDropDownEditPackagePos.Text = PackagePos;
            ASPxDropDownEditPackageNeg.Text = PackageNeg;
            ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = ListBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
            // Runs only after the differ checkbox and every package control above have their
            // loaded values, so whatever it reads from those controls belongs to this employee.
            UpdatePackageHoursConfigurations();
            ASPxCheckBoxAllZones.Checked = EmployeeAggregate.Employee.AllowAllZones == 1;
            ASPxCheckBoxAllowAllTasks.Checked = EmployeeAggregate.Employee.AllowAllTasks == 1;
            // As with the package flag, only a stored 1 checks zones, tasks and different
            // parameters.
            ASPxCheckBoxDifferParameters.Checked = EmployeeAggregate.Employee.DifferentParameters == 1;
            // The night shift start and end come from EmployeeParameters as DateTime values; a
            // time edit shows only their time of day.
            ASPxTimeEditInitHourNoc.DateTime = EmployeeAggregate.EmployeeParameters.ExtraHourNightShift;
            ASPxTimeEditEndHourNoc.DateTime = EmployeeAggregate.EmployeeParameters.ExtraHourNightShiftEnd;
            ASPxSpinEditNoExport.Value = EmployeeAggregate.EmployeeParameters.MinExtraHoursToExport;
            ASPxCheckBoxAllowMobileMovement.Checked = EmployeeAggregate.EmployeeParameters.AllowMobileMovement;
            ASPxCheckBoxAllowPortalMovement.Checked = EmployeeAggregate.EmployeeParameters.AllowPortalMovement;
            ASPxCheckBoxAllowTeleworkMovement.Checked = EmployeeAggregate.EmployeeParameters.AllowTeleworkMovement;
            ASPxCheckBoxAllowDrag.Checked = EmployeeAggregate.EmployeeParameters.AllowDrag;
            ASPxCheckBoxNotAllowRemoveSendPosition.Checked = EmployeeAggregate.EmployeeParameters.NotAllowRemoveSendPosition;
            ASPxCheckBoxNeedToSendDetails.Checked = EmployeeAggregate.EmployeeParameters.NeedToSendDetails;
            ASPxComboBoxGmtTime.Value = EmployeeAggregate.EmployeeParameters.GmtTime;
            ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked = EmployeeAggregate.EmployeeParameters.RequiredApprovalMovementsOutsideSchedule;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked = EmployeeAggregate.EmployeeParameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked = EmployeeAggregate.EmployeeParameters.NeedToBeInZoneForMovimentsBeAccepted;
            ASPxCheckBoxAllowOfflineMovements.Checked = EmployeeAggregate.EmployeeParameters.AllowOfflineMovements;
            ASPxCheckBoxmandatoryToMake2Movements.Checked = EmployeeAggregate.EmployeeParameters.MandatoryToMake2Movements;
            ASPxCheckBoxmandatoryToMake4Movements.Checked = EmployeeAggregate.EmployeeParameters.MandatoryToMake4Movements;
            ASPxCheckBoxsendDriveStatus.Checked = EmployeeAggregate.EmployeeParameters.SendDriveStatus;
            ASPxCheckBoxmandatoryChooseTask.Checked = EmployeeAggregate.EmployeeParameters.MandatoryChooseTask;
            ASPxCheckBoxoneMoveADay.Checked = EmployeeAggregate.EmployeeParameters.OneMoveADay;
            ASPxCheckBoxtwoMovesADay.Checked = EmployeeAggregate.EmployeeParameters.TwoMovesADay;
            ASPxCheckBoxfourMovesADay.Checked = EmployeeAggregate.EmployeeParameters.FourMovesADay;
            ASPxCheckBoxNotShowMap.Checked = EmployeeAggregate.EmployeeParameters.NotShowMap;

            // Called after every movement and parameter control above is set, for the same reason
            // as the package update: it then sees this employee's loaded state.
            UpdateParametersConfigurations();
            ASPxCheckBoxRemoveLunchHour.Checked = EmployeeAggregate.Employee.RemoveLunchHour.GetValueOrDefault() == 1;
            ASPxCheckBoxRemoveLunchHourWithoutMoviments.Checked = EmployeeAggregate.Employee.RemoveLunchHourWithoutMoviments.GetValueOrDefault() == 1;
            ASPxCheckBoxHolidaysIgnored.Checked = EmployeeAggregate.Employee.IgnoreHolidays.Value;
            ASPxCheckBoxExtraHoursIgnored.Checked = EmployeeAggregate.Employee.IgnoreExtraHours.Value;
            ASPxComboBoxCity.Value = EmployeeAggregate.Employee.City;
            ASPxComboBoxWorkCity.Value = EmployeeAggregate.Employee.WorkCity;
            ASPxComboBoxRegime.Value = EmployeeAggregate.Employee.WorkType;
            ASPxTextBoxMobilePhone.Text = EmployeeAggregate.Employee.PersonalMobilePhoneDecrypt;
            ASPxComboBoxAcademicDegree.Value = EmployeeAggregate.Employee.IdAcademicDegree;
            ASPxComboBoxIdentityTicketType1.Value = EmployeeAggregate.Employee.TypeID1;
            ASPxComboBoxIdentityTicketType2.Value = EmployeeAggregate.Employee.TypeID2;
            // Week hours and price are stored as text and shown unchanged.
            ASPxTextBoxWeekHours.Text = EmployeeAggregate.Employee.MinWeekHours;
            ASPxTextBoxPrimaverCode.Text = EmployeeAggregate.Employee.RhEmployeeNumber;
            ASPxTextBoxInitials.Text = EmployeeAggregate.Employee.Initials;
            ASPxTextBoxNib.Text = EmployeeAggregate.Employee.NibDecrypt;
            ASPxTextBoxNib2.Text = EmployeeAggregate.Employee.Nib2Decrypt;
            ASPxTextBoxNib3.Text = EmployeeAggregate.Employee.Nib3Decrypt;
            ASPxTextBoxNib4.Text = EmployeeAggregate.Employee.Nib4Decrypt;
            ASPxTextBoxCompanyCellPhone.Text = EmployeeAggregate.Employee.CompanyMobilePhoneDecrypt;
            ASPxTextBoxPrice.Text = EmployeeAggregate.Employee.Price;
            ASPxTextBoxCompanyPhone.Text = EmployeeAggregate.Employee.CompanyPhoneDecrypt;
            ASPxTextBoxCompanyEmail.Text = EmployeeAggregate.Employee.CompanyEmailDecrypt;
            ASPxTextBoxEmergencyContactName1.Text = EmployeeAggregate.Employee.EmergencyName1Decrypt;
            ASPxTextBoxEmergencyContact1.Text = EmployeeAggregate.Employee.EmergencyPhone1Decrypt;
            ASPxTextBoxEmergencyContactName2.Text = EmployeeAggregate.Employee.EmergencyName2Decrypt;
            ASPxTextBoxActiveDir.Text = EmployeeAggregate.Employee.ActiveDirName;
            ASPxTextBoxEmergencyContact2.Text = EmployeeAggregate.Employee.EmergencyPhone2Decrypt;
            ASPxTextBoxBloodType.Text = EmployeeAggregate.Employee.BloodTypeDecrypt;
            ASPxComboBoxPrivilege.Value = EmployeeAggregate.Employee.DevicePrivilege;
            // Falls back to the department name only for EmployeeMine and only when the tree's
            // text box is still empty after the focus at the top; any text already there is kept.
            if (EmployeeAggregate.EmployeeMine && SelectionTree.DdNodes.Text == "")
                SelectionTree.DdNodes.Text = EmployeeAggregate.Department.Name;

            #region Picture
            // The photo has its own try, so a failure here is logged and the method goes on to the
            // Bind… calls.
            try
            {
                // An empty name and the three built-in default file names all show the default
                // image without reading the database. Any other name means a stored picture may
                // exist.
                if (string.IsNullOrEmpty(EmployeeAggregate.Employee.Photo) || EmployeeAggregate.Employee.Photo == "defaultWomen.gif" || EmployeeAggregate.Employee.Photo == "defaultMen.gif" || EmployeeAggregate.Employee.Photo == "Imagem_default.svg")
                {
                    ASPxImagePhoto.ImageUrl = "../Content/Images/svg/Imagem_default.svg";
                }
                else
                {
                    try
                    {
                        // Looks up the picture row by idEmployee and takes the first match. With
                        // no row, the image URL is left as it was before this call.
                        EmployeePictureDto employeePictureDto = TimeTrackLogic.Logic.CrudService.GetByColumn<EmployeePictureDto>(EmployeeAggregate.Employee.IdEmployees, "idEmployee").FirstOrDefault();
                        // A row with null or zero-length bytes is treated like no row.
                        if (employeePictureDto != null && employeePictureDto.ImageBytes != null && employeePictureDto.ImageBytes.Length > 0)
                        {
                            // The using disposes only the decoded original. The scaled copy is
                            // kept in the photo field after the method returns, and nothing here
                            // disposes it.
                            using (Bitmap originalBitmap = ImageHelper.Bytes2Bitmap(employeePictureDto.ImageBytes))
                            {
                                if (originalBitmap != null)
                                {
                                    bool backgroundTransparent = false;
                                    photo = ImageHelper.ScaleImage(originalBitmap, out backgroundTransparent);
                                    // The file is named after Employee.Photo inside PicturesPath,
                                    // the folder the PicturesUrl link points to.
                                    string pictureName = Path.Combine(TimeTrackLogic.PicturesPath, EmployeeAggregate.Employee.Photo);
                                    // The scaled image is written only when no file of that name
                                    // exists yet; an existing file is kept and is what the URL
                                    // below serves.
                                    if (!File.Exists(pictureName))
                                    {
                                        try
                                        {
                                            photo.Save(pictureName);
                                        }
                                        catch (System.Runtime.InteropServices.ExternalException exSave)
                                        {
                                            AppLog.Log.Error("Error saving image file (GDI+): " + pictureName, exSave);
                                        }
                                        catch (Exception exSaveOther)
                                        {
                                            AppLog.Log.Error("Unexpected error while saving image file.", exSaveOther);
                                        }
                                    }
                                    // The URL is set even when the save failed, so the image
                                    // control may point at a file that is not there.
                                    Guid guid = Guid.NewGuid();
                                    // A Guid is 16 bytes, which base64 encodes as 24 characters
                                    // ending in "==". Removing "=" and "+" leaves at most 22
                                    // characters, possibly with "/". A different value on each
                                    // load makes the browser fetch the image again instead of
                                    // using its cached copy.
                                    string token = Convert.ToBase64String(guid.ToByteArray());
                                    token = token.Replace("=", "");
                                    token = token.Replace("+", "");
                                    string pictureUrl = TimeTrackLogic.PicturesUrl + EmployeeAggregate.Employee.Photo + "?r=" + token;
                                    ASPxImagePhoto.ImageUrl = pictureUrl;
                                    // Records the file name only when a stored picture was shown;
                                    // default images leave the field as it was.
                                    sessionPhotoFileName = EmployeeAggregate.Employee.Photo;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches failures from the database read, the decoding and the scaling,
                        // so a bad image never stops the load; the logged message is the same
                        // whatever the cause.
                        AppLog.Log.Error("Error creating pictures directory or save file!", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
            #endregion

            // The related grids and lists are bound one after another, and only when nothing above
            // has thrown. One of these calls throwing skips the rest of them and everything after.
            BindContracts();
            BindEmployeeWorkCity();
            BindEmployeeSuperior();
            BindVacationResume();
            BindEmployeeNotAllowVacation();
            BindEmployeeProfile();
            BindEmployeeScaleService();
            BindHourPackage();
            BindHourPackageManualAdjustment();
            BindEmployeeTypeExtraHour();
            BindEmployeeContingent();
            BindEmployeeContingentValue();
            BindEmployeeAutomaticInOut();
            BindEmployeeWorkRegime();
            BindEmployeeZone();
            BindEmployeeTaskManagement();
            BindEmployeeDocumentType();
            BindEmployeeSalary();
            BindDocument();
            BindAptitudeExamEmployee();
            BindEmployeeCareerFunction();
            BindEmployeeOperationalSkill();
            BindEmployeeSkill();
            BindTraining();
            BindRfidCard();
            BindPlate();
            BindAiEmployeeAllowedSchedule();
            BindAiEmployeeParameter();
            BindUserData();
            // The balance is shown only when the employee uses the package (stored 1); otherwise
            // it shows 0.
            ASPxCheckBoxDefaultHourPackage.Checked = EmployeeAggregate.Employee.HoursPackage==1;
            if (ASPxCheckBoxDefaultHourPackage.Checked)
            {
                // Takes the balance of the first entry in HourPackageList, so which entry that is
                // depends on the list's order. An empty list shows "0". A null list makes
                // FirstOrDefault throw, and the outer catch ends the load.
                ASPxTextBoxPackageHoursBalance.Text = EmployeeAggregate.HourPackageList.FirstOrDefault()?.Balance.ToString() ?? "0";
            }
            else
            {
                ASPxTextBoxPackageHoursBalance.Text = "0";
            }
            // The localized minutes word is appended in every case, so for example a balance of
            // 120 shows as "120" plus a space and that word. The box therefore never holds a bare
            // number.
            ASPxTextBoxPackageHoursBalance.Text = ASPxTextBoxPackageHoursBalance.Text + " " + Resx.Minutes;
            ASPxTextBoxCompanyNumber.Text = EmployeeAggregate.Employee.CompanyNumber;
            ASPxTextBoxCompanyName.Text = EmployeeAggregate.Employee.CompanyNameDecrypt;
            ASPxTextBoxPharmaceuticalAssociationRegistrationNumber.Text = EmployeeAggregate.Employee.PharmaceuticalAssociationRegistrationNumberDecrypt;
            ASPxTextBoxPharmaceuticalAssociationProfessionalCard.Text = EmployeeAggregate.Employee.PharmaceuticalAssociationProfessionalCardDecrypt;
            ASPxTextBoxInsuranceType.Text = EmployeeAggregate.Employee.InsuranceTypeDecrypt;
            ASPxTextBoxInsuranceCompany.Text = EmployeeAggregate.Employee.InsuranceCompanyDecrypt;
            ASPxTextBoxInsurancePolicy.Text = EmployeeAggregate.Employee.InsurancePolicyDecrypt;
            ASPxDateEditInsuranceStartDate.Date = EmployeeAggregate.Employee.InsuranceStartDateDecrypt;
            ASPxDateEditInsuranceEndDate.Date = EmployeeAggregate.Employee.InsuranceEndDateDecrypt;
            ASPxCheckBoxDifferentTypeExtraHours.Checked = EmployeeAggregate.Employee.DifferentTypeExtraHours;
            ASPxCheckBoxdislocated.Checked = EmployeeAggregate.Employee.Dislocated;
            // Both lunch flags are stored numbers; only 1 shows checked.
            ASPxCheckBoxLunchAllowed.Checked = EmployeeAggregate.Employee.LunchAllowed == 1;
            ASPxCheckBoxLunchEntryAllowed.Checked = EmployeeAggregate.Employee.LunchEntryAllowed == 1;
            ASPxTextBoxmeasure.Text = EmployeeAggregate.Employee.Measure;
            ASPxTextBoxmeasureDescription.Text = EmployeeAggregate.Employee.MeasureDescription;
            ASPxTextBoxhumanResourcesArea.Text = EmployeeAggregate.Employee.HumanResourcesArea;
            ASPxTextBoxhumanResourcesAreaDescription.Text = EmployeeAggregate.Employee.HumanResourcesAreaDescription;
            ASPxTextBoxhumanResourcesSubarea.Text = EmployeeAggregate.Employee.HumanResourcesSubarea;
            ASPxTextBoxhumanResourcesSubareaDescription.Text = EmployeeAggregate.Employee.HumanResourcesSubareaDescription;
            ASPxTextBoxemployeeGroup.Text = EmployeeAggregate.Employee.EmployeeGroup;
            ASPxTextBoxemployeeGroupDescription.Text = EmployeeAggregate.Employee.EmployeeGroupDescription;
            ASPxTextBoxemployeeSubgroup.Text = EmployeeAggregate.Employee.EmployeeSubgroup;
            ASPxTextBoxemployeeSubgroupDescription.Text = EmployeeAggregate.Employee.EmployeeSubgroupDescription;
            ASPxTextBoxprocessingArea.Text = EmployeeAggregate.Employee.ProcessingArea;
            ASPxTextBoxprocessingAreaDescription.Text = EmployeeAggregate.Employee.ProcessingAreaDescription;
            ASPxTextBoxposition.Text = EmployeeAggregate.Employee.Position;
            ASPxTextBoxpositionDescription.Text = EmployeeAggregate.Employee.PositionDescription;
            ASPxTextBoxprofession.Text = EmployeeAggregate.Employee.Profession;
            ASPxTextBoxprofessionDescription.Text = EmployeeAggregate.Employee.ProfessionDescription;
            ASPxCheckBoxisPensioner.Checked = EmployeeAggregate.Employee.IsPensioner;
            ASPxCheckBoxisDeceased.Checked = EmployeeAggregate.Employee.IsDeceased;
            ASPxCheckBoxallowAllDocumentsType.Checked = EmployeeAggregate.Employee.AllowAllDocumentsType;
            ASPxCheckBoxRandomQrCode.Checked = EmployeeAggregate.Employee.GenerateRandomQrcode;
            // Only the first QR code and the first tag are shown. An empty or null list leaves the
            // text box as it was.
            if (EmployeeAggregate.EmployeeQRCodeList != null && EmployeeAggregate.EmployeeQRCodeList.Count > 0)
                ASPxTextBoxQrCode.Text = EmployeeAggregate.EmployeeQRCodeList.FirstOrDefault().ImageName;
            if (EmployeeAggregate.TagList != null && EmployeeAggregate.TagList.Count > 0)
                ASPxTextBoxTag.Text = EmployeeAggregate.TagList.FirstOrDefault().Number;
            // The list box can be absent; the groups are then skipped without error.
            var listBox = GetListBoxAccessGroup();
            if (listBox != null)
            {
                // Everything is cleared first, so a selection left from an earlier load cannot
                // stay on items outside this employee's groups.
                listBox.UnselectAll();
                // The employee's group ids go into a set so each item check is a single lookup. A
                // group not present in the list box is ignored, and a null GroupList throws into
                // the outer catch.
                var groupIds = new HashSet<Guid>(EmployeeAggregate.GroupList.Select(x => x.IdGroups));
                for (int i = 0; i < listBox.Items.Count; i++)
                {
                    // Each item's value must be a Guid. Any other value makes the cast throw,
                    // which leaves the groups only partly selected.
                    var itemId = (Guid)listBox.Items[i].Value;
                    listBox.Items[i].Selected = groupIds.Contains(itemId);
                }
            }
        }
        catch (Exception err)
        {
            // Logged with an empty message, so the entry carries only the exception itself.
            AppLog.Log.Error("", err);
        }
    }
    #endregion
}
