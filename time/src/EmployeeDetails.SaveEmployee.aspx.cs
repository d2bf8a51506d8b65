/*
 * Copies the values of the employee detail form's DevExpress controls onto the shared
 * EmployeeAggregate. SaveEmployeeDetails fills the Employee entity, and
 * ApplyUiToEmployeeParameters fills EmployeeParameters. Both methods only assign properties on
 * objects taken from EmployeeAggregate, so they must run before the aggregate is stored. Text
 * inputs are null-coalesced and trimmed, and combo and spin values go through the GetGuid, GetInt
 * or Convert.ToInt32 conversions. Check boxes become either bools or 1/0 integers, depending on
 * the target property. The department comes from the focused SelectionTree node, and only when
 * EmployeeAggregate.EmployeeMine is false.
 */
using System;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using track.resources;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.domain;


public partial class EmployeeDetails : BasePageExtended
{
    /// <summary>
    /// Reads every employee field from the form and writes it onto EmployeeAggregate.Employee in
    /// one long pass. The whole body sits in a try block. If any conversion throws partway, the
    /// fields assigned before that line keep their new values and the later ones keep their old
    /// values. The exception is only logged, so the caller cannot tell a partial update from a full
    /// one.
    /// </summary>
    private void SaveEmployeeDetails()
    {
        try
        {
            // Every assignment below targets this object taken from the aggregate, so its
            // properties are overwritten in place.
            var employee = EmployeeAggregate.Employee;
            // TypeOfApproval is reset to 0 on every save, whatever the form shows.
            employee.TypeOfApproval = 0;
            employee.Number = ASPxSpinEditNumber.Value.GetInt();
            employee.Name = (ASPxTextBoxName.Text ?? string.Empty).Trim();
            employee.PassportNumberDecrypt = (ASPxTextBoxIdentityTicket2.Text ?? string.Empty).Trim();
            employee.FiscalNumberDecrypt = (ASPxTextBoxFiscalNumber.Text ?? string.Empty).Trim();
            // Each lookup passes GetGuid a second argument matching its kind: city for the three
            // city combos, then academic degree, country and nationality.
            employee.IdentityTicketCity = ASPxComboBoxIdentityTicketPlace.Value.GetGuid(AppIdentifiers.idCity);
            employee.City = ASPxComboBoxCity.Value.GetGuid(AppIdentifiers.idCity);
            employee.WorkCity = ASPxComboBoxWorkCity.Value.GetGuid(AppIdentifiers.idCity);
            employee.IdAcademicDegree = ASPxComboBoxAcademicDegree.Value.GetGuid(AppIdentifiers.idAcademicDegree);
            employee.Country = ASPxComboBoxCountry.Value.GetGuid(AppIdentifiers.idCountry);
            employee.PassportCountry = ASPxComboBoxPassportCountry.Value.GetGuid(AppIdentifiers.idCountry);
            employee.Nationality = ASPxComboBoxNationality.Value.GetGuid(AppIdentifiers.idNationality);
            employee.RhEmployeeNumber = (ASPxTextBoxPrimaverCode.Text ?? string.Empty).Trim();
            employee.DependenceNumberDecrypt = ASPxSpinEditDependenceNumber.Value.GetInt();
            // Some flags are stored as 1/0 integers, like this one, while others further down,
            // such as IgnoreHolidays, are stored as bools. The target property's type decides
            // which form to use.
            employee.HoursPackage = (ASPxCheckBoxDefaultHourPackage.Checked ? 1 : 0);
            employee.DateBirthDecrypt = ASPxDateEditDateBirth.Date;
            // Auxiliar keeps the birth date as a four-digit month-day string. For example, a birth
            // date of 7 March 1990 gives "0307", and a date equal to DateTime.MinValue gives
            // "0101".
            employee.Auxiliar = ASPxDateEditDateBirth.Date.ToString("MMdd");
            employee.JoinDateDecrypt = ASPxDateEditEntryDate.Date;
            employee.ExitDateDecrypt = ASPxDateEditExitDate.Date;
            employee.IdentityTicketDateDecrypt = ASPxDateEditIdentityTicketDate.Date;
            employee.IdentityTicketDecrypt = (ASPxTextBoxIdentityTicket.Text ?? string.Empty).Trim();
            employee.RemoveLunchHour = (ASPxCheckBoxRemoveLunchHour.Checked ? 1 : 0);
            employee.RemoveLunchHourWithoutMoviments = (ASPxCheckBoxRemoveLunchHourWithoutMoviments.Checked ? 1 : 0);
            employee.PublicFunctionJoinDateDecrypt = ASPxDateEditPublicFunctionJoinDate.Date;
            employee.NumberProfessionalSituationDecrypt = (ASPxTextBoxNumberProfessionalSituation.Text ?? string.Empty).Trim();
            employee.ProfessionalSituationDecrypt = (ASPxTextBoxProfessionalSituation.Text ?? string.Empty).Trim();
            // The PIN is only overwritten when the box has text. Leaving it blank keeps the
            // Password the employee already has.
            if (!string.IsNullOrEmpty(ASPxTextBoxPin.Text))
            {
                employee.Password = (ASPxTextBoxPin.Text ?? string.Empty).Trim();
            }
            employee.DeviceName = (ASPxTextBoxDeviceName.Text ?? string.Empty).Trim();
            // When no device name was typed, one is derived from the trimmed full name: the first
            // and last space-separated words. "Ana Maria Silva" gives "Ana Silva" and "Ana" stays
            // "Ana". An empty name splits into one empty entry, so DeviceName stays empty.
            if (string.IsNullOrEmpty(employee.DeviceName))
            {
                var array = employee.Name.Split(' ');
                if (array.Length > 1)
                {
                    employee.DeviceName = array[0] + " " + array[array.Length - 1];
                }
                else
                {
                    employee.DeviceName = employee.Name;
                }
            }
            // Convert.ToString turns a null selection into an empty string, so WorkType is never
            // null here.
            employee.WorkType = Convert.ToString(ASPxComboBoxRegime.Value) ?? string.Empty;
            // Gender, Deficiency and, below, MaritalStatus and DevicePrivilege store the position
            // of the chosen item rather than its value. The stored numbers therefore depend on the
            // order of the items in each list.
            employee.Gender = ASPxRadioButtonListGender.SelectedIndex;
            employee.Deficiency = ASPxRadioButtonListDeficient.SelectedIndex;
            employee.AddressDecrypt = (ASPxMemoAddress.Text ?? string.Empty).Trim();
            employee.PostalCodeDecrypt = (ASPxTextBoxPostalCode.Text ?? string.Empty).Trim();
            employee.CompanyMobilePhoneDecrypt = (ASPxTextBoxCompanyCellPhone.Text ?? string.Empty).Trim();
            employee.PersonalHousePhoneDecrypt = (ASPxTextBoxHousePhone.Text ?? string.Empty).Trim();
            employee.PersonalMobilePhoneDecrypt = (ASPxTextBoxMobilePhone.Text ?? string.Empty).Trim();
            employee.PersonalEmailDecrypt = (ASPxTextBoxPersonalEmail.Text ?? string.Empty).Trim();
            employee.CompanyPhoneDecrypt = (ASPxTextBoxCompanyPhone.Text ?? string.Empty).Trim();
            employee.CompanyEmailDecrypt = (ASPxTextBoxCompanyEmail.Text ?? string.Empty).Trim();
            // Only an empty string selects the default image; a null file name goes to the else
            // branch. The default is also written back to sessionPhotoFileName, so later reads of
            // that field see it too.
            if (sessionPhotoFileName == string.Empty)
            {
                sessionPhotoFileName = "Imagem_default.svg";
                employee.Photo = sessionPhotoFileName;
            }
            else
            {
                employee.Photo = sessionPhotoFileName;                
            }

            employee.EmergencyName1Decrypt = (ASPxTextBoxEmergencyContactName1.Text ?? string.Empty).Trim();
            employee.EmergencyPhone1Decrypt = (ASPxTextBoxEmergencyContact1.Text ?? string.Empty).Trim();
            employee.EmergencyName2Decrypt = (ASPxTextBoxEmergencyContactName2.Text ?? string.Empty).Trim();
            employee.EmergencyPhone2Decrypt = (ASPxTextBoxEmergencyContact2.Text ?? string.Empty).Trim();
            employee.BloodTypeDecrypt = (ASPxTextBoxBloodType.Text ?? string.Empty).Trim();
            employee.NotesDecrypt = (ASPxMemoNotes.Text ?? string.Empty).Trim();
            employee.SocialSecurityDecrypt = (ASPxTextBoxSocialSecurity.Text ?? string.Empty).Trim();
            employee.DevicePrivilege = ASPxComboBoxPrivilege.SelectedIndex;
            // MinWeekHours and Price are stored as trimmed text, with no numeric parsing at this
            // point.
            employee.MinWeekHours = (ASPxTextBoxWeekHours.Text ?? string.Empty).Trim();
            employee.ActiveDirName = (ASPxTextBoxActiveDir.Text ?? string.Empty).Trim();
            employee.MaritalStatus = ASPxRadioButtonListMaritalStatus.SelectedIndex;
            employee.VigilantNumber = ASPxSpinEditChilds.Value.GetInt();
            employee.NibDecrypt = (ASPxTextBoxNib.Text ?? string.Empty).Trim();
            employee.Nib2Decrypt = (ASPxTextBoxNib2.Text ?? string.Empty).Trim();
            employee.Nib3Decrypt = (ASPxTextBoxNib3.Text ?? string.Empty).Trim();
            employee.Nib4Decrypt = (ASPxTextBoxNib4.Text ?? string.Empty).Trim();
            // Both identity document types are read as integers from their combo values.
            employee.TypeID1 = ASPxComboBoxIdentityTicketType1.Value.GetInt();
            employee.TypeID2 = ASPxComboBoxIdentityTicketType2.Value.GetInt();
            employee.Initials = (ASPxTextBoxInitials.Text ?? string.Empty).Trim();
            employee.Price = (ASPxTextBoxPrice.Text ?? string.Empty).Trim();
            employee.IgnoreHolidays = ASPxCheckBoxHolidaysIgnored.Checked;
            employee.IgnoreExtraHours = ASPxCheckBoxExtraHoursIgnored.Checked;
            employee.DifferentPackageHoursConfigurations = (ASPxCheckBoxPackageDiffer.Checked ? 1 : 0);
            employee.DifferentParameters = (ASPxCheckBoxDifferParameters.Checked ? 1 : 0);
            employee.AllowAllZones = (ASPxCheckBoxAllZones.Checked ? 1 : 0);
            employee.AllowAllTasks = (ASPxCheckBoxAllowAllTasks.Checked ? 1 : 0);
            employee.CompanyNumber = (ASPxTextBoxCompanyNumber.Text ?? string.Empty).Trim();
            employee.CompanyNameDecrypt = (ASPxTextBoxCompanyName.Text ?? string.Empty).Trim();
            
            employee.PharmaceuticalAssociationRegistrationNumberDecrypt = 
                (ASPxTextBoxPharmaceuticalAssociationRegistrationNumber.Text ?? string.Empty).Trim();
            employee.PharmaceuticalAssociationProfessionalCardDecrypt = 
                (ASPxTextBoxPharmaceuticalAssociationProfessionalCard.Text ?? string.Empty).Trim();
            employee.InsuranceTypeDecrypt = (ASPxTextBoxInsuranceType.Text ?? string.Empty).Trim();
            employee.InsuranceCompanyDecrypt = (ASPxTextBoxInsuranceCompany.Text ?? string.Empty).Trim();
            employee.InsurancePolicyDecrypt = (ASPxTextBoxInsurancePolicy.Text ?? string.Empty).Trim();
            employee.InsuranceStartDateDecrypt = ASPxDateEditInsuranceStartDate.Date;
            employee.InsuranceEndDateDecrypt = ASPxDateEditInsuranceEndDate.Date;
            // Unlike the other date fields, which take the editor's Date as it is, A1 is nullable.
            // DateTime.MinValue is treated as "no date picked" and stored as null.
            employee.A1 = ASPxDateEditA1.Date == DateTime.MinValue 
                ? (DateTime?)null 
                : ASPxDateEditA1.Date;
            employee.DifferentTypeExtraHours = ASPxCheckBoxDifferentTypeExtraHours.Checked;
            employee.Dislocated = ASPxCheckBoxdislocated.Checked;
            employee.LunchAllowed = (ASPxCheckBoxLunchAllowed.Checked ? 1 : 0);
            employee.LunchEntryAllowed = (ASPxCheckBoxLunchEntryAllowed.Checked ? 1 : 0);
            employee.Measure = (ASPxTextBoxmeasure.Text ?? string.Empty).Trim();
            employee.MeasureDescription = (ASPxTextBoxmeasureDescription.Text ?? string.Empty).Trim();
            employee.HumanResourcesArea = (ASPxTextBoxhumanResourcesArea.Text ?? string.Empty).Trim();
            employee.HumanResourcesAreaDescription = (ASPxTextBoxhumanResourcesAreaDescription.Text ?? string.Empty).Trim();
            employee.HumanResourcesSubarea = (ASPxTextBoxhumanResourcesSubarea.Text ?? string.Empty).Trim();
            employee.HumanResourcesSubareaDescription = (ASPxTextBoxhumanResourcesSubareaDescription.Text ?? string.Empty).Trim();
            employee.EmployeeGroup = (ASPxTextBoxemployeeGroup.Text ?? string.Empty).Trim();
            employee.EmployeeGroupDescription = (ASPxTextBoxemployeeGroupDescription.Text ?? string.Empty).Trim();
            employee.EmployeeSubgroup = (ASPxTextBoxemployeeSubgroup.Text ?? string.Empty).Trim();
            employee.EmployeeSubgroupDescription = (ASPxTextBoxemployeeSubgroupDescription.Text ?? string.Empty).Trim();
            employee.ProcessingArea = (ASPxTextBoxprocessingArea.Text ?? string.Empty).Trim();
            employee.ProcessingAreaDescription = (ASPxTextBoxprocessingAreaDescription.Text ?? string.Empty).Trim();
            employee.Position = (ASPxTextBoxposition.Text ?? string.Empty).Trim();
            employee.PositionDescription = (ASPxTextBoxpositionDescription.Text ?? string.Empty).Trim();
            employee.Profession = (ASPxTextBoxprofession.Text ?? string.Empty).Trim();
            employee.ProfessionDescription = (ASPxTextBoxprofessionDescription.Text ?? string.Empty).Trim();
            employee.IsPensioner = ASPxCheckBoxisPensioner.Checked;
            employee.IsDeceased = ASPxCheckBoxisDeceased.Checked;
            employee.AllowAllDocumentsType = ASPxCheckBoxallowAllDocumentsType.Checked;
            employee.GenerateRandomQrcode = ASPxCheckBoxRandomQrCode.Checked;

            // The department is only reassigned when EmployeeMine is false. If no tree node is
            // focused, the employee keeps its current IdDepartment.
            if (!EmployeeAggregate.EmployeeMine)
            {
                TreeDto focusedNode = SelectionTree.GetFocusedNode();
                if (focusedNode != null)
                {
                    employee.IdDepartment = focusedNode.Id;
                }
            }
        }
        catch (Exception exception)
        {
            // The error is logged with an empty message and then swallowed, so the page carries on
            // as if the save data were complete.
            AppLog.Log.Error("", exception);
        }
    }

    /// <summary>
    /// Copies the hour-package, extra-hour and movement settings from the form onto
    /// EmployeeAggregate.EmployeeParameters. This method has no try block, unlike
    /// SaveEmployeeDetails. A failing conversion here, such as Convert.ToInt32 overflowing,
    /// propagates to the caller instead of being logged.
    /// </summary>
    protected void ApplyUiToEmployeeParameters()
    {
        var parameters = EmployeeAggregate.EmployeeParameters;

        parameters.HoursPackageAutomaticallyApproved = ASPxCheckBoxAutoApprove.Checked;
        parameters.HoursPackageNegativeValues = ASPxCheckBoxNegativeValues.Checked;

        // Each call names the drop-down and the list inside it, and passes ";" as the separator.
        // The three properties therefore receive the selected values in the ';'-delimited form
        // that GetDropDownSelectedValues builds.
        parameters.HourPackageDayToUse = GetDropDownSelectedValues(ASPxDropDownEditPackagePos, "packagePos", ";");
        parameters.HourPackageDayToUseNegative = GetDropDownSelectedValues(ASPxDropDownEditPackageNeg, "packageNeg", ";");
        parameters.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours =
            GetDropDownSelectedValues(ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours, 
                "listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours", ";");
        parameters.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = ASPxCheckBoxPermitDiscount.Checked;
        parameters.HourPackageUseAutomaticallyAbsences = ASPxCheckBoxAutoUsePackage.Checked;
        parameters.HourPackageUseAutomaticallyDelays = ASPxCheckBoxAutoUsePackageDelays.Checked;
        parameters.HourPackagePermitDiscountFullDayOfAbsence = ASPxCheckBoxPermitDiscountFullDay.Checked;
        parameters.HourPackageFullDayHoliday = ASPxCheckBoxHolidayFullDay.Checked;
        // An empty spin editor yields null, which the ?? turns into 0 before conversion. A
        // fractional numeric value is rounded to the nearest integer, with ties going to the even
        // number, so 2.5 becomes 2 and 3.5 becomes 4. A value outside the int range throws
        // OverflowException.
        parameters.HourPackageMinDayMinutes = Convert.ToInt32(ASPxSpinEditMinTime.Value ?? 0);
        parameters.HourPackageMaxDayMinutes = Convert.ToInt32(ASPxSpinEditMaxTime.Value ?? 0);
        parameters.HourPackageMaxMonthMinutes = Convert.ToInt32(ASPxSpinEditMaxValue.Value ?? 0);
        parameters.HourPackageMaxMonthPass = Convert.ToInt32(ASPxSpinEditMinMonth.Value ?? 0);
        // The quarterly limit uses the same null-to-0 and rounding rule as the monthly limits
        // above.
        parameters.HourPackageMaxQuarterPass =
            Convert.ToInt32(  ASPxSpinEditHourPackageMaxQuarterPass.Value ?? 0);

        parameters.HourPackageNotCountNightWork = ASPxCheckBoxHourPackageNotCount.Checked;

        // The FirstToExtraHours and FirstToPackageHours values are copied independently. Nothing
        // here checks how they relate to each other.
        parameters.HourPackageFirstToExtraHours =
            Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Value ?? 0);
        parameters.HourPackageFirstToPackageHours =
            Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Value ?? 0);
        // The percentage is stored as an integer with no range check, so values above 100 or below
        // 0 pass through unchanged.
        parameters.HoursPackagePercent =
            Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Value ?? 0);
        parameters.HourPackageMaxDayMinutesNegative =
            Convert.ToInt32(ASPxSpinEditHourPackageMaxDayMinutesNegative.Value ?? 0);
        parameters.HourPackageMaxMonthMinutesNegative =
            Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Value ?? 0);
        parameters.HourPackageNumberOfMinutesToAccumulateForEachExtraHours =
            Convert.ToInt32(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value ?? 0);
        parameters.HourPackageOnlyUnroundedTimeOfExtraHoursCounts =
            ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Checked;

        // The first, second and third hour percentages, plus the Saturday, Sunday and holiday
        // percentages, are each read from their own spin editor. An empty editor becomes 0.
        parameters.HourPackageFirstHourPercentage =
            Convert.ToInt32(ASPxSpinEditHourPackageFirstHourPercentage.Value ?? 0);
        parameters.HourPackageSecondHourPercentage =
            Convert.ToInt32(ASPxSpinEditHourPackageSecondHourPercentage.Value ?? 0);
        parameters.HourPackageThirdHourPercentage =
            Convert.ToInt32(ASPxSpinEditHourPackageThirdHourPercentage.Value ?? 0);
        parameters.HourPackageSaturdayPercentage =
            Convert.ToInt32(ASPxSpinEditHourPackageSaturdayPercentage.Value ?? 0);
        parameters.HourPackageSundayPercentage =
            Convert.ToInt32(ASPxSpinEditHourPackageSundayPercentage.Value ?? 0);
        parameters.HourPackageHolidayPercentage =
            Convert.ToInt32(ASPxSpinEditHourPackageHolidayPercentage.Value ?? 0);
        parameters.HourPackageNeedEmployeeJustification =
            ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked;
        // The holiday fixed value and its minimum-time threshold are copied separately. Any rule
        // linking the two is not applied in this method.
        parameters.HourPackageHolidayFixedValue =
            Convert.ToInt32(ASPxSpinEditHourPackageHolidayFixedValue.Value ?? 0);
        parameters.HourPackageHolidayMinTimeToUseFixedValue =
            Convert.ToInt32(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Value ?? 0);

        // The full DateTime of each time editor is stored, including whatever date part the editor
        // carries along with the time.
        parameters.ExtraHourNightShift = ASPxTimeEditInitHourNoc.DateTime;
        parameters.ExtraHourNightShiftEnd = ASPxTimeEditEndHourNoc.DateTime;
        // A null spin value becomes 0 here too.
        parameters.MinExtraHoursToExport = Convert.ToInt32(ASPxSpinEditNoExport.Value ?? 0);
        
        parameters.AllowMobileMovement = ASPxCheckBoxAllowMobileMovement.Checked;
        parameters.AllowPortalMovement = ASPxCheckBoxAllowPortalMovement.Checked;
        parameters.AllowTeleworkMovement = ASPxCheckBoxAllowTeleworkMovement.Checked;
        parameters.AllowDrag = ASPxCheckBoxAllowDrag.Checked;
        parameters.NotAllowRemoveSendPosition = ASPxCheckBoxNotAllowRemoveSendPosition.Checked;
        parameters.NeedToSendDetails = ASPxCheckBoxNeedToSendDetails.Checked;
        // A null time-zone selection is stored as an empty string; otherwise the value's
        // ToString() text is stored.
        parameters.GmtTime = (ASPxComboBoxGmtTime.Value == null) ? "" : ASPxComboBoxGmtTime.Value.ToString();

        // Each schedule and zone flag is copied from its own check box, with no dependency between
        // them enforced here.
        parameters.RequiredApprovalMovementsOutsideSchedule =
            ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked;
        parameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule =
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked;
        parameters.NeedToBeInZoneForMovimentsBeAccepted =
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked;
        parameters.AllowOfflineMovements = ASPxCheckBoxAllowOfflineMovements.Checked;

        // These movement-count flags are copied one to one. No combination check happens, so
        // OneMoveADay, TwoMovesADay and FourMovesADay can all be set together.
        parameters.MandatoryToMake2Movements = ASPxCheckBoxmandatoryToMake2Movements.Checked;
        parameters.MandatoryToMake4Movements = ASPxCheckBoxmandatoryToMake4Movements.Checked;
        parameters.SendDriveStatus = ASPxCheckBoxsendDriveStatus.Checked;
        parameters.MandatoryChooseTask = ASPxCheckBoxmandatoryChooseTask.Checked;
        parameters.OneMoveADay = ASPxCheckBoxoneMoveADay.Checked;
        parameters.TwoMovesADay = ASPxCheckBoxtwoMovesADay.Checked;
        parameters.FourMovesADay = ASPxCheckBoxfourMovesADay.Checked;

        // The last setting copied; the map flag is taken straight from its check box.
        parameters.NotShowMap = ASPxCheckBoxNotShowMap.Checked;
    }
}
