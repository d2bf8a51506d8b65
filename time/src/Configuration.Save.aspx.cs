/*
 * Saves the configuration form by copying its control values onto one parameters object and
 * storing it. The click builds ';'-terminated day lists from list boxes inside drop-down
 * templates, checks nine required hour-bank spin edits and returns with a warning if any is empty,
 * then validates the overtime rounding step. It takes a DeepCopy of the current parameters, stores
 * a pending company logo, and overwrites the copy field by field, turning "h:mm" texts into
 * minutes. It then saves, reloads, and passes the reloaded cloud flag to the database layer.
 * Colour fields read each combo box's BackColor, which Page_Load sets earlier in the same request.
 */
#region Usings

using DevExpress.Drawing;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using System;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using time.track_portal;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export.Helpers;
using track.resources.Resources.Localization;

#endregion

public partial class Configuration : BasePageExtended
{
    #region  Methods

    /// <summary>
    /// Saves the settings form. Required hour-bank fields are checked first, and if any is empty
    /// the method returns before anything is written. It then copies the current parameters,
    /// overwrites them from the controls, saves them, reloads them and pushes the cloud flag.
    /// </summary>
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        //Validate required fields
        var idMachinesValue = string.Empty;
        // The list box sits inside the drop-down's template, so it is looked up by ID. If it is
        // not found, the value falls through to "0".
        var idMachines = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // Casting a null result gives a null list box and does not throw, so this check covers a
        // missing control. A control with the ID "listBox" but of another type would make the cast
        // throw instead.
        if (idMachines != null)
        {
            // Each selected value gets a trailing ';'. For example, selecting 1 and 3 gives
            // "1;3;". Code that reads this value must allow for the empty entry after the last
            // ';'.
            foreach (var item in idMachines.SelectedItems)
                idMachinesValue = idMachinesValue + item.Value + ";";
        }

        // An empty selection is stored as "0", never as an empty string, so the saved value always
        // has content.
        if (string.IsNullOrEmpty(idMachinesValue))
            idMachinesValue = "0";
        
        // This builds the same ';'-terminated list for the days on which the negative hour bank
        // may be used. An empty selection becomes "0".
        var daysToUsePackageHoursNegativeValue = string.Empty;
        // This value is stored later as HourPackageDayToUseNegative, beside HourPackageDayToUse,
        // which is built from "listBox" above. Both strings therefore share the same
        // ';'-terminated format.
        var daysToUsePackageHoursNegative = (ASPxListBox)ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative");
        // If this list box is not found, the loop is skipped and the string stays empty, so the
        // check below stores "0" for it, as it does for an empty selection.
        if (daysToUsePackageHoursNegative != null)
        {
            // Each item.Value is joined by string concatenation, so a null Value adds nothing but
            // its ';'. For example, selected values 6 and 0 give "6;0;".
            foreach (var item in daysToUsePackageHoursNegative.SelectedItems)
                daysToUsePackageHoursNegativeValue = daysToUsePackageHoursNegativeValue + item.Value + ";";
        }

        // Only a string with no characters at all becomes "0". One selected item with a null Value
        // still leaves ";", and that is kept as it is.
        if (string.IsNullOrEmpty(daysToUsePackageHoursNegativeValue))
            daysToUsePackageHoursNegativeValue = "0";
        
        // This list is built the same way, but nothing later in this method assigns it to a
        // parameter.
        var hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHoursValues = string.Empty;
        var hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = (ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");
        if (hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null)
        {
            foreach (var item in hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.SelectedItems)
                hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHoursValues = hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHoursValues + item.Value + ";";
        }

        if (string.IsNullOrEmpty(hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHoursValues))
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHoursValues = "0";

        // Collects one "</br> - label" line for each missing required field. The alert then shows
        // these lines under the required-fields heading.
        var strMsg = "";
        // Each required field has its own flag. Only the OR of all the flags below decides whether
        // the save stops, so the order of these checks only sets the order of the lines in the
        // alert.
        var validationHolliday = false;
        // The highlight is cleared before each check, so a field fixed since the last postback
        // loses its red border.
        ASPxSpinEditHourPackageMaxDayMinutes.CssClass = "";
        
        // Only the emptiness of Text is tested. Any non-empty text, including 0 or a negative
        // number, passes this check and is converted further down.
        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxDayMinutes.Text))
        {
            // The fragment is built from the localised label, so the alert lists the missing
            // fields in the user's language, in the order in which they are checked here.
            strMsg += "</br> - " + Resx.MaximumTimeToCountPerDayMinutes;
            // Assigning CssClass replaces the whole class string, so while the field is empty the
            // control carries only fieldBorderStyle. The reset just above removes it on the next
            // save once the field is filled.
            ASPxSpinEditHourPackageMaxDayMinutes.CssClass = "fieldBorderStyle";
            validationHolliday = true;
        }

        var validationMaxMonthHoliday = false;
        ASPxSpinEditHourPackageMaxMonthMinutes.CssClass = "";

        // Each field is checked on its own, so if both the daily and the monthly boxes are empty,
        // they appear together in one alert and do not need two postbacks.
        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthMinutes.Text))
        {
            strMsg += "</br> - " + Resx.MaximumAmountPerMonthMinutes;
            ASPxSpinEditHourPackageMaxMonthMinutes.CssClass = "fieldBorderStyle";
            validationMaxMonthHoliday = true;
        }

        var validationTransitionHolliday = false;
        ASPxSpinEditHourPackageMaxMonthPass.CssClass = "";

        // This carry-over field is required in the same way. Empty text here blocks the save even
        // when every other hour-bank field is filled.
        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthPass.Text))
        {
            strMsg += "</br> - " + Resx.MinutesThatGoToNextMonth;
            ASPxSpinEditHourPackageMaxMonthPass.CssClass = "fieldBorderStyle";
            validationTransitionHolliday = true;
        }

        var validationHolliday1 = false;
        ASPxSpinEditSundayFixedValue.CssClass = "";

        // This box is required even when ASPxCheckBoxSundayFixedValue is unchecked. The save stops
        // on empty text whatever that check box says.
        if (string.IsNullOrEmpty(ASPxSpinEditSundayFixedValue.Text))
        {
            strMsg += "</br> - " + Resx.FixedAmountToUseOnSundayMinutes;
            ASPxSpinEditSundayFixedValue.CssClass = "fieldBorderStyle";
            validationHolliday1 = true;
        }

        var validationHolliday2 = false;
        ASPxSpinEditHourPackageMinDayMinutes.CssClass = "";

        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMinDayMinutes.Text))
        {
            strMsg += "</br> - " + Resx.TimeMinToCountPerDayMinutes;
            ASPxSpinEditHourPackageMinDayMinutes.CssClass = "fieldBorderStyle";
            // This sets validationHolliday1, not validationHolliday2. Either flag blocks the save
            // in the same way, because all flags are OR-ed together below.
            validationHolliday1 = true;
        }

        var validationHolliday3 = false; //HourPackageFirstToExtraHours
        ASPxSpinEditHourPackageFirstToExtraHours.CssClass = "";

        // This field and the next three are read again further down with an empty-text fallback of
        // 0. That fallback is not reached while these checks return first.
        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToExtraHours.Text))
        {
            strMsg += "</br> - " + Resx.HourPackageFirstToExtraHours;
            ASPxSpinEditHourPackageFirstToExtraHours.CssClass = "fieldBorderStyle";
            validationHolliday3 = true;
        }

        var validationHolliday4 = false;//HourPackageFirstToPackageHours
        ASPxSpinEditHourPackageFirstToPackageHours.CssClass = "";

        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToPackageHours.Text))
        {
            strMsg += "</br> - " + Resx.HourPackageFirstToPackageHours;
            ASPxSpinEditHourPackageFirstToPackageHours.CssClass = "fieldBorderStyle";
            validationHolliday4 = true;
        }

        var validationHolliday5 = false;    //HoursPackagePercent
        ASPxSpinEditHoursPackagePercent.CssClass = "";

        // Only emptiness is tested and no range is enforced, so a percentage above 100 passes here
        // and is stored as typed.
        if (string.IsNullOrEmpty(ASPxSpinEditHoursPackagePercent.Text))
        {
            strMsg += "</br> - " + Resx.HoursPackagePercent;
            ASPxSpinEditHoursPackagePercent.CssClass = "fieldBorderStyle";
            validationHolliday5 = true;
        }
        var validationHolliday6 = false;    //HourPackageMaxQuarterPass
        ASPxSpinEditHourPackageMaxQuarterPass.CssClass = "";

        // This is the last required check. Any field added to the list needs its own flag, its own
        // message line, and a place in the OR condition below.
        if (string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxQuarterPass.Text))
        {
            strMsg += "</br> - " + Resx.HourPackageMaxQuarterPass;
            ASPxSpinEditHourPackageMaxQuarterPass.CssClass = "fieldBorderStyle";
            validationHolliday6 = true;
        }
        
        // If any required field is empty, nothing is saved, not even the logo. The user only sees
        // the list of missing fields.
        if (validationHolliday || validationMaxMonthHoliday || validationTransitionHolliday || validationHolliday1 || validationHolliday2 || validationHolliday3 || validationHolliday4 || validationHolliday5 || validationHolliday6)
        {
            // The message is the RequiredFields heading, then ':', then the collected lines. For
            // example, with the daily and monthly boxes empty, it holds the heading followed by
            // two "</br> - " lines.
            ShowAlertBox(Resx.RequiredFields + ":" + strMsg, "warning");
            // On this path only the CSS highlights and the alert change. The day lists built above
            // are dropped, and the stored parameters stay as they were.
            return;
        }

        // The overtime rounding step, in minutes. Convert.ToInt32 on a null control value gives 0,
        // which is caught by the next check.
        var minTimeForExtraHours = Convert.ToInt32(ASPxSpinEditMinTimeForExtraHours.Value);

        // Both branches of the divisor check below assign this variable, so the starting value of
        // 1 is overwritten in every case.
        var minTimeForExtraHoursResult = 1;
        
        // A zero or negative step gets an error alert, but the save still goes on. The value is
        // forced to 1 so the modulo below never divides by zero.
        if (minTimeForExtraHours <= 0)
        {
            // After this alert the value becomes 1, which passes the divisor check below. A zero
            // or negative entry therefore gets this error but not the second one.
            ShowAlertBox(Resx.TheNumberOfMinutesOfExtraTimeMustBeGreaterThan0, "Error");
            // For example, -5 or 0 becomes 1 here, and 1 is what is saved as MinTimeForExtraHours.
            minTimeForExtraHours = 1;
        }

        // Only divisors of 60 are kept, so whole steps fill an hour exactly. For example, 15 gives
        // 60 % 15 = 0 and is kept, while 25 gives 60 % 25 = 10 and is stored as 1. Any value above
        // 60 fails 60 % n == 0.
        if (60 % minTimeForExtraHours == 0 && minTimeForExtraHours <= 60)
        {
            // The accepted steps are 1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30 and 60. Every other
            // positive value takes the else branch.
            minTimeForExtraHoursResult = minTimeForExtraHours;
        }
        else
        {
            // An invalid step is saved as 1 with an error alert, and the rest of the settings are
            // still saved.
            minTimeForExtraHoursResult = 1;
            // The save goes on past this alert, so ShowAlertBox is called again with the success
            // message at the end of this method.
            ShowAlertBox(Resx.ErrorSavingExtraTimeTheValueMustBeMultipleAndLessThan60, "Error");
        }

        //Get parameters
        var parameters =
            Conversions.DeepCopy(Logic.Parameters.ParametersDto);

        //Save companyPhoto
        if (companyPhoto != null)
        {
            // Only the file name of the session photo path is stored, not its folder.
            parameters.CompanyLogo = Path.GetFileName(sessionPhotoPath);

            // The company logo is kept as an employee picture under the fixed DefaultCompanyPhoto
            // id. The row is updated if one exists, so saving again never adds a second row.
            var existMasterPicture =
                Logic.CrudService.GetByColumn<EmployeePictureDto>(AppIdentifiers.DefaultCompanyPhoto, "idEmployee").FirstOrDefault();

            // The lookup matches the idEmployee column against the company photo id. If several
            // rows match, only the first is updated and the others are left untouched.
            if (existMasterPicture == null)
            {
                // The new row gets the same file name that was just written to CompanyLogo, so the
                // picture row and the parameter name the same file.
                Logic.CrudService.Add(new EmployeePictureDto
                {
                    IdEmployee = AppIdentifiers.DefaultCompanyPhoto,
                    ImageBytes = ImageHelper.Bitmap2Bytes(companyPhoto),
                    ImageName = parameters.CompanyLogo
                });
            }
            else
            {
                // The bytes and the name are both overwritten, so the stored row holds the latest
                // upload, and its name matches parameters.CompanyLogo.
                existMasterPicture.ImageBytes = ImageHelper.Bitmap2Bytes(companyPhoto);
                existMasterPicture.ImageName = parameters.CompanyLogo;
                // The picture row is written here, before SaveParameters runs. An exception thrown
                // between this point and the final save leaves the new picture stored while the
                // parameters keep their earlier CompanyLogo.
                Logic.CrudService.Update(existMasterPicture);
            }

            // Points the preview at the new session image so the page shows the logo just saved.
            ASPxImagePhoto.ImageUrl = sessionPhotoPath;
            // DataBind is called so that the image control takes up the new URL during this
            // postback instead of keeping the one it was rendered with.
            ASPxImagePhoto.DataBind();
        }

        //Company Information
        parameters.CompanyName = ASPxTextBoxCompanyName.Text;
        // Company fields are copied from Text as typed, with no trimming or format check. A
        // cleared box replaces the stored value and does not keep the old one.
        parameters.CompanyNIF = ASPxTextBoxNIF.Text;
        parameters.CompanyAddress = ASPxTextBoxAddress.Text;
        parameters.CompanyZipCode = ASPxTextBoxPostalCode.Text;
        parameters.CompanyCity = ASPxTextBoxCity.Text;
        parameters.CompanyPhone = ASPxTextBoxPhone.Text;
        parameters.CompanyFax = ASPxTextBoxFax.Text;
        parameters.CompanyCountry = ASPxTextBoxCountry.Text;
        parameters.CompanyEmail = ASPxTextBoxEmail.Text;

        //Tratamento de Faltas
        parameters.IgnoreHolidays = ASPxCheckBoxIgnoreHolidays.Checked;
        // Check boxes map one to one onto boolean parameters. An unchecked box stores false over
        // whatever was saved before.
        parameters.AutomaticOutOnDayEnd = ASPxCheckBoxAutomaticOutOnDayEnd.Checked;
        parameters.HiddeExtraHoursOnDayWithSchedule = ASPxCheckBoxHiddeExtraHours.Checked;

        //Movimentos
        parameters.TimeBetweenMovs = Convert.ToInt32(ASPxSpinEditTimeBetweenMovs.Value);
        // These spin edits are not among the required fields. A cleared box gives a null Value,
        // which becomes 0 and overwrites the earlier setting.
        parameters.HoursToGetNextDayMovements = Convert.ToInt32(ASPxSpinEditHoursToGetNextDayMovements.Value);

        //Tempo extra
        parameters.MinTimeForExtraHours = minTimeForExtraHoursResult;
        parameters.AlwaysDiscountLateTime = ASPxCheckBoxAlwaysDiscountLateTime.Checked;
        // The start and end of the night window are taken as two separate DateTime values. Nothing
        // here checks that the start comes before the end.
        parameters.ExtraHourNightShift = ASPxTimeEditStartNightExtraHours.DateTime;
        parameters.ExtraHourNightShiftEnd = ASPxTimeEditEndNightExtraHours.DateTime;

        //Parametrização de Movimentos
        parameters.TimeToCheckOnStart = Convert.ToInt32(ASPxSpinEditTimeToCheckOnStart.Text);
        parameters.RoundParamExtraHours = ASPxCheckBoxRoundParamExtraHours.Checked;
        parameters.RoundExtraHoursPeriod = ASPxCheckBoxRoundExtraHoursPeriod.Checked;
        parameters.RoundExtraHoursPeriodUp = ASPxCheckBoxRoundExtraHoursPeriodUp.Checked;
        parameters.IpServer = ASPxTextBoxIpServer.Text;
        // The server port is read through Conversions.GetInt, not Convert.ToInt32, so an empty or
        // odd value is handled by that helper's own rules.
        parameters.ServerPort = Conversions.GetInt(ASPxSpinEditServerPort.Value);
        parameters.AutomaticAnalyseMovs = ASPxCheckBoxAutoAnaliseMovs.Checked;
        parameters.RoundExtraHours = ASPxCheckBoxExtraTime3030.Checked;
        parameters.CheckMovsOnInit = ASPxCheckBoxMovsOnInit.Checked;
        parameters.AutomaticRecalcData = ASPxCheckBoxAutomaticRecalc.Checked;
        parameters.ExtraHoursDiscountTolerancePeriod = ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Checked;

        parameters.AbsenceInNotFullWork = ASPxCheckBoxAbsenceInNotFullWork.Checked;
        parameters.IgnoreExtraHours = ASPxCheckBoxIgnoreExtraHours.Checked;
        parameters.FaultInCaseOfLateEntryOrEarlyExit = ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Checked;
        parameters.FaultInCaseOfLateEntryOrEarlyExitBreaks = ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Checked;
        parameters.ToleranceCountToLateEntry = ASPxCheckBoxToleranceCountToLateEntry.Checked;
        parameters.ToleranceCountToEarlyExit = ASPxCheckBoxtoleranceCountToEarlyExit.Checked;
        parameters.BreakCountToLateTime = ASPxCheckBoxBreakCountToLateTime.Checked;
        parameters.AllDaysInReports = ASPxCheckBoxAllDaysInReports.Checked;
        parameters.DiscountOneHourDinnerAfter20h = ASPxCheckBoxDiscountOneHourDinnerAfter20h.Checked;
        parameters.DiscountAbsencesFromExpectedHours = ASPxCheckBoxDiscountAbsencesFromExpectedHours.Checked;

        // The monthly late limit comes from Value, so a cleared box stores 0 and does not make the
        // conversion throw.
        parameters.MaxLateMonth = Convert.ToInt32(ASPxSpinEditMaxLate.Value);

        parameters.ShowAbsencesColor = ASPxCheckBoxShowAbsencesColor.Checked;
        parameters.ShowBlankSpacesInOddMovements = ASPxCheckBoxshowBlankSpacesInOddMovements.Checked;

        parameters.NeedApprovedBySuperior = ASPxCheckBoxNeedApprovedBySuperior.Checked;
        parameters.FaultInCaseOfMissingFixedSchedule = ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Checked;
        parameters.MaxExtraHoursWorkDays = Convert.ToInt32(ASPxSpinEditMaxExtraHoursWorkDays.Value);
        parameters.MinExtraHoursWorkDays = Convert.ToInt32(ASPxSpinEditMinExtraHoursWorkDays.Value);
        parameters.MaxExtraHoursNotWorkDays = Convert.ToInt32(ASPxSpinEditMaxExtraHoursNotWorkDays.Value);
        parameters.MaxExtraHoursWeek = Convert.ToInt32(ASPxSpinEditMaxExtraHoursWeek.Value);
        parameters.MaxExtraHoursMonth = Convert.ToInt32(ASPxSpinEditMaxExtraHoursMonth.Value);
        parameters.MaxExtraHoursYear = Convert.ToInt32(ASPxSpinEditMaxExtraHoursYear.Value);
        parameters.DoNotCountExtraHoursBefore = ASPxTimeEditDoNotCountExtraHoursBefore.DateTime;
        parameters.ExtraHoursSundayFullTime = ASPxCheckBoxExtraHoursSundayFullTime.Checked;
        parameters.ApprovalByLevels = ASPxCheckBoxApprovalByLevels.Checked;
        // This is read from Text, not Value. Convert.ToInt32 gives 0 for null text but throws on
        // empty or non-numeric text, and a throw stops the method before SaveParameters runs.
        parameters.NumberDaysRaiseApprovalLevel = Convert.ToInt32(ASPxSpinEditNumberDaysToLevelUpApproval.Text);
        parameters.RequiredNumberOfApprovals = ASPxCheckBoxRequiredNumberOfApprovals.Checked;
        // The required count is stored from Text in the same way, and it is stored whether or not
        // RequiredNumberOfApprovals is checked.
        parameters.NumberOfApprovals = Convert.ToInt32(ASPxSpinEditNumberRequiredApprovals.Text);
        parameters.ApprovalVacationsRequired = ASPxCheckBoxApprovalVacationsRequired.Checked;
        parameters.ApprovalAbsencesRequired = ASPxCheckBoxApprovalAbsencesRequired.Checked;
        parameters.ApprovalMovimentsRequired = ASPxCheckBoxApprovalMovimentsRequired.Checked;
        parameters.ApprovalExtraHoursRequired = ASPxCheckBoxApprovalExtraHoursRequired.Checked;
        parameters.ApprovalNewEmployeesRequired = ASPxCheckBoxApprovalNewEmployeesRequired.Checked;
        parameters.ApprovalEditEmployeesRequired = ASPxCheckBoxApprovalEditEmployeesRequired.Checked;
        parameters.ApprovalDeleteEmployeesRequired = ASPxCheckBoxApprovalDeleteEmployeesRequired.Checked;
        // Like the approval counts above, this comes from Text. An empty string makes the
        // conversion throw, and no partial parameters are saved.
        parameters.TimeBetweenAccessMovs = Convert.ToInt32(ASPxSpinEditTimeBetweenAccessMovs.Text);
        parameters.AutomaticApproveSystemFaults = ASPxCheckBoxAutomaticApproveSystemFaults.Checked;
        parameters.WorkHoursOnlyInScheduleTime = ASPxCheckBoxWorkHoursOnlyInScheduleTime.Checked;
        parameters.ApprovalLevelUp = ASPxCheckBoxApprovalLevelUp.Checked;
        parameters.AbsenceInNotApprove = ASPxCheckBoxAbsenceInNotApprove.Checked;
        parameters.AccessTimeMovimentWithWorkCode = ASPxCheckBoxAccessTimeMovimentWithWorkCode.Checked;

        // This task-movement time is also read from Text, with the same throw on empty or
        // non-numeric text.
        parameters.TimeIgnoreTaskMovs = Convert.ToInt32(ASPxSpinEditTimeIgnoreTaskMovs.Text);
        parameters.AutomaticCloseTask = ASPxCheckBoxAutomaticCloseTask.Checked;
        parameters.FullEffectiveHours = ASPxCheckBoxFullEffectiveHours.Checked;
        
        parameters.IgnoreMovimentsDateGreaterThanToday = ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Checked;

        // If no item is selected, an empty string is stored as the default schedule.
        parameters.DefaultSchedule = ASPxComboBoxDefaultSchedule.SelectedItem != null ?
            ASPxComboBoxDefaultSchedule.SelectedItem.Value.ToString() : "";

        // If no time zone is selected, "GMT Standard Time" is stored.
        parameters.GmtTime = ASPxComboBoxGmtTime.SelectedItem != null ?
            ASPxComboBoxGmtTime.SelectedItem.Value.ToString() : "GMT Standard Time";

        // Each flag from here on is copied whatever the state of the other flags. No combination
        // is rejected in this method.
        parameters.IgnoreSecondsOfMovements = ASPxCheckBoxIgnoreSecondsOfMovements.Checked;

        parameters.NeedToBeInZoneForMovimentsBeAccepted = ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked;

        parameters.LoginAD = ASPxCheckBoxLoginAD.Checked;

        // The value set here is the one that DbMethods.SetSendToCloud receives at the end, after
        // the save and the reload.
        parameters.SendToCloud = ASPxCheckBoxSendToCloud.Checked;
        parameters.UseMonitor = ASPxCheckBoxUseMonitor.Checked;

        parameters.ApprovalByLevelsVacations = ASPxCheckBoxApprovalByLevelsVacations.Checked;
        parameters.ApprovalByLevelsAbsences = ASPxCheckBoxApprovalByLevelsAbsences.Checked;
        parameters.ApprovalByLevelsMoviments = ASPxCheckBoxApprovalByLevelsMoviments.Checked;

        parameters.TypologyExtraHoursOnlyOnDaysWithoutSchedule = ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Checked;
        parameters.AddMonthlyAbsence = ASPxCheckBoxAddMonthlyAbsence.Checked;
        parameters.DoNotRegenerateSystemAbsencesAfterManualDeletion = ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion.Checked;
        parameters.ShowLateEvenWithAbsences = ASPxCheckBoxShowLateEvenWithAbsences.Checked;
        parameters.MaxAbsencesWorkDays = Convert.ToInt32(ASPxSpinEditToleranceAddAbsence.Value);

        parameters.TimeMovementsClassifiedWithWorkCode = ASPxCheckBoxMovimentsAssiduity.Checked;
        parameters.DescriptionToAppearInDaysWithoutSchedule = ASPxTextBoxDescription.Text;

        parameters.MovimentsDashboardShowOnlyLastMov = ASPxCheckBoxMovimentApplication.Checked;
        parameters.MovimentsDashBoardNumberDays = Convert.ToInt32(ASPxSpinEditDaysMov.Value);

        // The start day and the number of days to change period are stored with no range check,
        // either against each other or against the length of a month.
        parameters.StartDayOfPeriod = Convert.ToInt32(ASPxSpinEditFirstDay.Value);
        parameters.NumberOfDaysToChangePeriod = Convert.ToInt32(ASPxSpinEditNumberDaysToPass.Value);

        parameters.SmtpServer = ASPxTextBoxSendServerEmails.Text;
        // A cleared port box gives a null Value, so 0 is stored as the SMTP port.
        parameters.SmtpPort = Convert.ToInt32(ASPxSpinEditPortSend.Value);
        parameters.SmtpRelay = ASPxCheckBoxUseSmtp.Checked;
        parameters.SendEmailsInHtml = ASPxCheckBoxSendEmailsHtml.Checked;
        parameters.SmtpSsl = ASPxCheckBoxSslSend.Checked;
        parameters.SmtpUseCredentials = ASPxCheckBoxSendCredentials.Checked;
        parameters.SmtpLogin = ASPxTextBoxLoginSend.Text;
        // An empty password box keeps the stored SMTP password, so the page can be saved without
        // typing the password again. As a result, this form cannot clear the password.
        parameters.SmtpPassword = ASPxTextBoxPassword.Text == "" ? parameters.SmtpPassword : ASPxTextBoxPassword.Text;
        parameters.SmtpTimeout = Convert.ToInt32(ASPxSpinEditTimeSend.Value);
        parameters.SmtpEmail = ASPxTextBoxEmailSend.Text;
        parameters.SmtpName = ASPxTextBoxNameSend.Text;

        parameters.Need2FA = ASPxCheckBoxNeedTwoFactors.Checked;
        // The code lifetime is stored even when Need2FA is unchecked, so it is kept for the next
        // time two-factor login is turned on.
        parameters.NumberMinutes2FA = Convert.ToInt32(ASPxSpinEditMaxMinutes.Value);
        parameters.Send2FAByEmail = ASPxCheckBoxCodeAuth.Checked;
        parameters.Send2FABySMS = ASPxCheckBoxCodeAuthSms.Checked;

        parameters.LimitDepartmentVacations = Convert.ToInt32(ASPxSpinEditNumFuncMax.Value);

        // Weekends
        parameters.WeekendsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColor.BackColor);
        // ColorTranslator.ToHtml turns the BackColor into HTML colour text. Page_Load built that
        // BackColor with Color.FromName and a default of White, so an empty combo box is saved as
        // white.
        parameters.WeekendsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColor.BackColor);

        // Holidays
        parameters.HolidaysBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxCorFeriados.BackColor);
        // The holiday colours follow the same path: combo box selection, then BackColor in
        // Page_Load, then text here.
        parameters.HolidaysTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextoFeriados.BackColor);

        // Portal
        parameters.PortalPasswordRegex = ASPxTextBoxRegular.Text;
        parameters.PortalUseDemo = ASPxCheckBoxPortalDemo.Checked;
        parameters.PortalHideExtraHours = ASPxCheckBoxExtraHoursAssiduity.Checked;
        parameters.PortalHalfDayVacations = ASPxCheckBoxOptionHalfDay.Checked;
        parameters.PortalUnmarkVacations = ASPxCheckBoxDismarkVacations.Checked;
        parameters.PortalShowBirthdays = ASPxCheckBoxBirthdayDash.Checked;
        parameters.PortalShow3NamesBirthday = ASPxCheckBoxThreeBirthday.Checked;
        parameters.PortalOnlyViewPersonalData = ASPxCheckBoxNoEditNone.Checked;
        parameters.PortalDateBirthAutomaticApprove = ASPxCheckBoxDataNasc.Checked;
        parameters.PortalGenderAutomaticApprove = ASPxCheckDataGenre.Checked;
        parameters.PortalMaritalStatusAutomaticApprove = ASPxCheckBoxDataCivil.Checked;
        parameters.PortalIdentityTicketAutomaticApprove = ASPxCheckBoxDataIdentification.Checked;
        parameters.PortalIdentityTicketDateAutomaticApprove = ASPxCheckBoxDataDataIdentification.Checked;
        parameters.PortalIdentityTicketCityAutomaticApprove = ASPxCheckBoxCityIdentification.Checked;
        parameters.PortalFiscalNumberAutomaticApprove = ASPxCheckBoxNif.Checked;
        parameters.PortalSocialSecurityAutomaticApprove = ASPxCheckBoxSecurity.Checked;
        parameters.PortalPassportNumberAutomaticApprove = ASPxCheckBoxPassport.Checked;
        parameters.PortalDependenceNumberAutomaticApprove = ASPxCheckBoxNumDependentes.Checked;
        parameters.PortalNumberOfChildsAutomaticApprove = ASPxCheckBoxNumChilds.Checked;
        parameters.PortalNationalityAutomaticApprove = ASPxCheckBoxNationality.Checked;
        parameters.PortalAcademicDegreeAutomaticApprove = ASPxCheckBoxHabilitations.Checked;
        parameters.PortalNibAutomaticApprove = ASPxCheckBoxNib.Checked;
        parameters.PortalAddressAutomaticApprove = ASPxCheckBoxAddress.Checked;
        parameters.PortalPostalCodeAutomaticApprove = ASPxCheckBoxPostalCode.Checked;
        parameters.PortalCityAutomaticApprove = ASPxCheckBoxCity.Checked;
        parameters.PortalPersonalHousePhoneAutomaticApprove = ASPxCheckBoxPersonalPhone.Checked;
        parameters.PortalPersonalMobilePhoneAutomaticApprove = ASPxCheckBoxMobilePhone.Checked;
        parameters.PortalPersonalEmailAutomaticApprove = ASPxCheckBoxPersonalEmail.Checked;
        parameters.PortalEmergencyName1AutomaticApprove = ASPxCheckBoxEmergencyName.Checked;
        parameters.PortalEmergencyPhone1AutomaticApprove = ASPxCheckBoxEmergencyContact.Checked;
        parameters.PortalEmergencyName2AutomaticApprove = ASPxCheckBoxSecondNameContact.Checked;
        parameters.PortalEmergencyPhone2AutomaticApprove = ASPxCheckBoxSecondEmergencyContact.Checked;
        parameters.PortalShowInfoHumanResources = ASPxCheckBoxShowBallon.Checked;
        parameters.PortalShowWidgetAlerts = ASPxCheckBoxPortalShowWidgetAlerts.Checked;
        parameters.PortalShowWidgetNews = ASPxCheckBoxPortalShowWidgetNews.Checked;
        parameters.PortalShowWidgetMoviments = ASPxCheckBoxPortalShowWidgetMoviments.Checked;
        parameters.PortalShowWidgetOccupation = ASPxCheckBoxPortalShowWidgetOccupation.Checked;
        parameters.PortalShowWidgetContingents = ASPxCheckBoxPortalShowWidgetContingents.Checked;
        parameters.PortalShowWidgetDevices = ASPxCheckBoxPortalShowWidgetDevices.Checked;
        parameters.PortalShowWidgetMail = ASPxCheckBoxPortalShowWidgetMail.Checked;
        parameters.PortalShowWidgetAudit = ASPxCheckBoxPortalShowWidgetAudit.Checked;
        parameters.PortalShowWidgetComms = ASPxCheckBoxPortalShowWidgetComms.Checked;
        parameters.PortalShowWidgetOccupationDevice = ASPxCheckBoxPortalShowWidgetOccupationDevice.Checked;
        parameters.PortalShowWidgetExceptions = ASPxCheckBoxPortalShowWidgetExceptions.Checked;
        parameters.PortalShowWidgetOccupationZones = ASPxCheckBoxPortalShowWidgetOccupationZones.Checked;
        parameters.PortalShowWidgetMonthResume = ASPxCheckBoxPortalShowWidgetMonthResume.Checked;
        parameters.PortalShowWidgetVacations = ASPxCheckBoxPortalShowWidgetVacations.Checked;
        parameters.PortalShowWidgetWeekSchedule = ASPxCheckBoxPortalShowWidgetWeekSchedule.Checked;
        parameters.PortalShowWidgetPerformance = ASPxCheckBoxPortalShowWidgetPerformance.Checked;
        parameters.PortalShowWidgetBirthdays = ASPxCheckBoxPortalShowWidgetBirthdays.Checked;

        parameters.ApprovalOlderVacationsRequired = ASPxCheckBoxApprovalOlderVacationsRequired.Checked;

        parameters.AutomaticStartAssiduity = ASPxCheckBoxAutomaticStartAssiduity.Checked;
        parameters.ExtraHoursOnSundayGoesNormal = ASPxCheckBoxExtraHoursOnSundayGoesNormal.Checked;

        // Exceptions
        parameters.ExceptionsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxExceptionsBackColor.BackColor);
        // Every colour parameter in this method reads a BackColor, not the selection. A new colour
        // combo box therefore needs its own BackColor line in Page_Load, or it saves its
        // design-time colour.
        parameters.ExceptionsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxExceptionsTextColor.BackColor);

        parameters.ExtraHoursOnSaturdayGoesNormal = ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Checked;
        parameters.ExtraHoursOnHolidaysGoesNormal = ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Checked;
        
        // Aprovações
        parameters.ApprovalsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxApprovalsBackColor.BackColor);
        parameters.ApprovalsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxApprovalsTextColor.BackColor);

        parameters.UseLocalTime = ASPxCheckBoxUseLocalTime.Checked;
        parameters.AllowTaskMode = ASPxCheckBoxAllowTaskMode.Checked;

        parameters.AllowMultiSelect = ASPxCheckBoxAllowMultiSelect.Checked;
        parameters.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts = ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Checked;

        // The discount value is stored as a whole number, and a cleared box stores 0.
        parameters.ValueToDiscountFromExtraHours = Convert.ToInt32(ASPxSpinEditValueToDiscountFromExtraHours.Value);

        parameters.IgnoreCoordinates = ASPxCheckBoxIgnoreCoordinates.Checked;

        parameters.RequiredApprovalMovementsOutsideSchedule = ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked;
        parameters.ApprovalByLevelsExtraHours = ASPxCheckBoxApprovalByLevelsExtraHours.Checked;

        parameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked;

        parameters.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours = ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Checked;

        // The night-work tolerance comes from Value, so an empty box stores 0 and no range is
        // enforced.
        parameters.ToleranceNightWork = Convert.ToInt32(ASPxSpinEditToleranceNightWork.Value);

        parameters.TimeToRemoveOnDayWithoutSchedule = Convert.ToInt32(ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value);
        parameters.MinWorkTimeOnDayWithoutScheduleToRemoveTime = Convert.ToInt32(ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value);
        parameters.MachinesSelectedInSectorsMovements = ASPxCheckBoxMachinesSelectedInSectorsMovements.Checked;

        parameters.RoundExtraHoursUp = ASPxCheckBoxroundExtraHoursUp.Checked;
        parameters.HolidayAsNormalDayIfEmployeeHasSchedule = ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Checked;
        parameters.OnlyShowToRolesOnlyIsDataDaysWithErrors = ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.Checked;
        parameters.NeedTaskManagementSectorsMovementsApproval = ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval.Checked;
        parameters.NeedMobileTaskManagementMovementsApproval = ASPxCheckBoxneedMobileTaskManagementMovementsApproval.Checked;
        // A cleared box stores 0 days. No lower or upper bound is checked here.
        parameters.AutomaticallyApproveTaskManagementMovementsAfterXDays = Convert.ToInt32(ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value);

        parameters.TimeBeforeOrAfterScheduleAsDayOff = ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Checked;
        parameters.ClassifyExtraHoursByCalendarDay = ASPxCheckBoxClassifyExtraHoursByCalendarDay.Checked;

        parameters.RequiredObservationOnMobile = ASPxCheckBoxrequiredObservationOnMobile.Checked;

        parameters.AllowCanteenMode = ASPxCheckBoxallowCanteenMode.Checked;

        parameters.AddAbsenceIfNoBreakMovements = ASPxCheckBoxaddAbsenceIfNoBreakMovements.Checked;

        parameters.AutomaticMovements = ASPxCheckBoxautomaticMovements.Checked;
        parameters.AutomaticMovementsInBackGround = ASPxCheckBoxautomaticMovementsInBackGround.Checked;
        // The distance and time thresholds for automatic movements are stored independently.
        // Neither depends on AutomaticMovements being checked.
        parameters.MinimumDistanceCheckAutomaticMovements = Convert.ToInt32(ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value);
        parameters.MinimumTimeCheckAutomaticMovements = Convert.ToInt32(ASPxSpinEditminimumTimeCheckAutomaticMovements.Value);

        parameters.MinimumWokTimeToCountMeal = Convert.ToInt32(ASPxSpinEditminimumWokTimeToCountMeal.Value);
        parameters.MinimumWokTimeOnDayOffToCountMeal = Convert.ToInt32(ASPxSpinEditminimumWokTimeOnDayOffToCountMeal.Value);

        parameters.AddAbsenceIfBreakLongerThanDuration = ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration.Checked;

        // The memo text is stored exactly as typed, including any line breaks. An empty memo
        // clears the header text.
        parameters.CustomReportHeaderText = ASPxMemocustomReportHeaderText.Text;
        parameters.AutomaticTaskMovements = ASPxCheckBoxAutomaticTaskMovements.Checked;
        parameters.MovementsInToleranceCountToWork = ASPxCheckBoxmovementsInToleranceCountToWork.Checked;
        parameters.ShowExpectedHoursInAllReportDays = ASPxCheckBoxShowExpectedHoursInAllReportDays.Checked;
        parameters.MovementsInBreakToleranceCountToWork = ASPxCheckBoxmovementsInBreakToleranceCountToWork.Checked;

        parameters.AllowSelectAllEmployeesInMobileMultipleMovements = ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Checked;

        parameters.AddAbsencesAndExtraHoursInExemptSchedules = ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Checked;

        parameters.NumberOfMonthsToKeepInEticadataTasksIntegration = Convert.ToInt32(ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value);

        // This is a seconds value, while the fields around it are minutes or days. Each is stored
        // as the whole number the control holds.
        parameters.IgnoreAllMovimentsBetweenSeconds = Convert.ToInt32(ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value);
        parameters.ShowDetailedInformationInOutMobileMovements = ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Checked;

        parameters.UseScheduleTimeIfMovementsInTolerancePeriod = ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Checked;
        parameters.RemoveToleranceTimeFromExtraHours = ASPxCheckBoxremoveToleranceTimeFromExtraHours.Checked;

        parameters.RoundEffectiveWork = ASPxCheckBoxroundEffectiveWork.Checked;
        parameters.RoundEffectiveWorkUp = ASPxCheckBoxroundEffectiveWorkUp.Checked;
        // The divisor-of-60 rule used for MinTimeForExtraHours is not applied to this rounding
        // step, so any whole number, 0 included, is accepted.
        parameters.RoundEffectiveWorkTime = Convert.ToInt32(ASPxSpinEditroundEffectiveWorkTime.Value);

        parameters.RoundTaskWork = ASPxCheckBoxroundTaskWork.Checked;
        parameters.RoundTaskWorkUp = ASPxCheckBoxroundTaskWorkUp.Checked;
        // The task rounding step is likewise stored without the divisor check, and a cleared box
        // stores 0.
        parameters.RoundTaskWorkTime = Convert.ToInt32(ASPxSpinEditroundTaskWorkTime.Value);

        parameters.AllowToSendWarningsToAll = ASPxCheckBoxallowToSendWarningsToAll.Checked;

        parameters.ShowActiveDirectoryLoginPage = ASPxCheckBoxshowActiveDirectoryLoginPage.Checked;

        // When no date is chosen, the control's Date value is stored as it is.
        parameters.DateOfNextProofOfLife = ASPxDateEditdateOfNextProofOfLife.Date;

        parameters.ShowRhNumberInsteadNumberOnReports = ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Checked;
        parameters.EmployeesOnlyEditWarningsCreatedByThem = ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem.Checked;
        parameters.OnlyAppearWarningsCreatedAndSentToEmployee = ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee.Checked;
        // The domain name is stored as typed, with no trimming or validation.
        parameters.DefaultDomainName = ASPxTextBoxdefaultDomainName.Text;
        parameters.ToleranceTimeDoesNotCountToEffectiveHours = ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.Checked;

        parameters.ShowBirthdayInformation = ASPxCheckBoxShowBirthdayInformation.Checked;
        parameters.ShowEmployeesDepartmentInAllReports = ASPxCheckBoxshowEmployeesDepartmentInAllReports.Checked;

        parameters.AllowMultipleTasksSimultaneously = ASPxCheckBoxallowMultipleTasksSimultaneously.Checked;
        parameters.RequiredMaterialRequestOptions = ASPxCheckBoxrequiredMaterialRequestOptions.Checked;

        parameters.DefaultShowPopupsVacations = ASPxCheckBoxdefaultShowPopupsVacations.Checked;

        parameters.NumberDaysToJustifyAbsences = Convert.ToInt32(ASPxSpinEditnumberDaysToJustifyAbsences.Value);
        // A cleared box stores 0 as the first processing day. No day-of-month range is checked.
        parameters.FirstDayOfProcessingExtraHoursUntilAndAfterLimit = Convert.ToInt32(ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value);

        parameters.HoursOnSaturdayCountDouble = ASPxCheckBoxhoursOnSaturdayCountDouble.Checked;

        parameters.ShowEmployeeNameOnWarningsOfDashboard = ASPxCheckBoxshowEmployeeNameOnWarningsOfDashboard.Checked;

        // Vacations
        parameters.VacationsDays = Convert.ToInt32(ASPxSpinEditNumberDays.Value);
        // Nothing checks that the minimum consecutive days stays within VacationsDays. For
        // example, 10 and 5 are stored as they are.
        parameters.VacationsMinConsecutiveDays = Convert.ToInt32(ASPxSpinEditVacationsMinConsecutiveDays.Value);
        parameters.DiscountVacationsIfWork = ASPxCheckBoxDeleteDay.Checked;
        parameters.VacationsWithoutSchedule = ASPxCheckBoxMarkVacations.Checked;
        parameters.VacationsTextColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColorVacations.BackColor);
        parameters.VacationsBackColor = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColorVacations.BackColor);
        parameters.VacationsCode = ASPxTextBoxBreakStart.Text;
        parameters.AllowEmployeesChangeBackVacations = ASPxCheckBoxAllowEmployeesMark.Checked;
        parameters.VacationsDifferentColorsWhenMovements = ASPxCheckBoxDifferentColorsWhenMovements.Checked;
        parameters.VacationsAlertsWhenMovements = ASPxCheckBoxAlertsWhenMovements.Checked; 
        // This pair uses the same BackColor path as the other colours. It is stored even when
        // VacationsDifferentColorsWhenMovements is unchecked.
        parameters.VacationsTextColorWhenMovements = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxTextColorVacationsWhenMovements.BackColor);
        parameters.VacationsBackColorWhenMovements = System.Drawing.ColorTranslator.ToHtml(ASPxComboBoxColorVacationsWhenMovements.BackColor);
        parameters.DontAllowCancelApprovedVacations = ASPxCheckBoxDontAllowCancelApprovedVacations.Checked;

        // Hour package
        parameters.UseHourPackage = ASPxCheckBoxUsePackageHours.Checked;
        // These fallbacks (60, 120, 420, 0) never take effect, because the check above returns
        // while these fields are empty. They only matter if that check is removed.
        parameters.HourPackageMaxDayMinutes = string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxDayMinutes.Text) ? 60 : Convert.ToInt32(ASPxSpinEditHourPackageMaxDayMinutes.Text);
        parameters.HourPackageMaxMonthMinutes = string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthMinutes.Text) ? 120 : Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthMinutes.Text);
        parameters.HourPackageMaxMonthPass = string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthPass.Text) ? 420 : Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthPass.Text);
        parameters.HourPackageUseAutomaticallyAbsences = ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Checked;
        parameters.HourPackageUseAutomaticallyDelays = ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Checked;
        parameters.HourPackageDifferentValueSunday = ASPxCheckBoxSundayDiferent.Checked;
        parameters.HourPackageFullDaySunday = ASPxCheckBoxSundayFullDay.Checked;
        parameters.HourPackageHalfDaySunday = ASPxCheckBoxSundayHalfDay.Checked;
        parameters.HourPackageFixedValueSunday = ASPxCheckBoxSundayFixedValue.Checked;
        parameters.HourPackageFixedValueSundayMinutes = string.IsNullOrEmpty(ASPxSpinEditSundayFixedValue.Text) ? 0 : Convert.ToInt32(ASPxSpinEditSundayFixedValue.Text);
        parameters.HourPackageMinDayMinutes = string.IsNullOrEmpty(ASPxSpinEditHourPackageMinDayMinutes.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMinDayMinutes.Text);
        parameters.HourPackageRoundValues = ASPxCheckBoxUseRoundValues.Checked;
        // This parses the combo box text directly. Text that is empty or not a number throws.
        parameters.HourPackageRoundValuesBlock = Convert.ToInt32(ASPxComboBoxRoundMinutes.Text);
        // RoundLower and RoundHigher are stored as separate flags, and nothing here stops both
        // from being true at once.
        parameters.HourPackageRoundLower = ASPxCheckBoxRoundLower.Checked;
        parameters.HourPackageRoundHigher = ASPxCheckBoxRoundHigher.Checked;
        parameters.HourPackagePermitDiscountFullDayOfAbsence = ASPxCheckBoxPermitDiscountFullDayOfAbsence.Checked;
        // The ';'-separated day list built at the start, or "0" when nothing was selected.
        parameters.HourPackageDayToUse = idMachinesValue;
        // Like HourPackageDayToUse, this holds "0" for an empty selection. Two selected days give
        // a string such as "1;5;", with the trailing ';'.
        parameters.HourPackageDayToUseNegative = daysToUsePackageHoursNegativeValue;
        parameters.HoursPackageAutomaticallyApproved = ASPxCheckBoxAutomaticallyApproved.Checked;
        parameters.HourPackageShowExtraHours = ASPxCheckBoxShowExtraHours.Checked;
        parameters.HoursPackageNegativeValues = ASPxCheckBoxNegativeValues.Checked;
        parameters.HourPackageFullDayHoliday = ASPxCheckBoxHolidayFullDay.Checked;
        parameters.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Checked;
        parameters.HourPackageNotCountNightWork = ASPxCheckBoxHourPackageNotCountNightWork.Checked;
        // These four fields passed the required check above, so their text is not empty here. An
        // entered 0 is stored as 0, and the fallback does not apply.
        parameters.HourPackageFirstToExtraHours = string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToExtraHours.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageFirstToExtraHours.Text);//HourPackageFirstToExtraHours
        parameters.HourPackageFirstToPackageHours = string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstToPackageHours.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageFirstToPackageHours.Text); //HourPackageFirstToPackageHours
        parameters.HoursPackagePercent = string.IsNullOrEmpty(ASPxSpinEditHoursPackagePercent.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHoursPackagePercent.Text);//HoursPackagePercent
        parameters.HourPackageMaxQuarterPass = string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxQuarterPass.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMaxQuarterPass.Text);//HourPackageMaxQuarterPass
        // This field was not checked as required, so empty text falls back to 0.
        parameters.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = string.IsNullOrEmpty(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text);//HourPackageNumberOfMinutesToAccumulateForEachExtraHours
        // From here the hour-bank fields are optional. A cleared box takes the 0 fallback and does
        // not reach Convert.ToInt32 with an empty string.
        parameters.HourPackageMaxDayMinutesNegative = string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxDayMinutesNegative.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMaxDayMinutesNegative.Text);//HourPackageMaxDayMinutesNegative
        parameters.HourPackageMaxMonthMinutesNegative = string.IsNullOrEmpty(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text);//HourPackageMaxMonthMinutesNegative
        // The percentage fields get no range check, so for example 150 is stored as 150.
        parameters.HourPackageFirstHourPercentage = string.IsNullOrEmpty(ASPxSpinEditHourPackageFirstHourPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageFirstHourPercentage.Text);//HourPackageFirstHourPercentage
        parameters.HourPackageSecondHourPercentage = string.IsNullOrEmpty(ASPxSpinEditHourPackageSecondHourPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageSecondHourPercentage.Text);//HourPackageSecondHourPercentage
        parameters.HourPackageThirdHourPercentage = string.IsNullOrEmpty(ASPxSpinEditHourPackageThirdHourPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageThirdHourPercentage.Text);//HourPackageThirdHourPercentage
        parameters.HourPackageSaturdayPercentage = string.IsNullOrEmpty(ASPxSpinEditHourPackageSaturdayPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageSaturdayPercentage.Text);//HourPackageSaturdayPercentage
        parameters.HourPackageSundayPercentage = string.IsNullOrEmpty(ASPxSpinEditHourPackageSundayPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageSundayPercentage.Text);//HourPackageSundayPercentage
        parameters.HourPackageHolidayPercentage = string.IsNullOrEmpty(ASPxSpinEditHourPackageHolidayPercentage.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageHolidayPercentage.Text);//HourPackageHolidayPercentage
        parameters.HourPackageNeedEmployeeJustification = ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked;
        // The holiday fixed value and its minimum time are optional, like the percentages, and
        // both fall back to 0 when cleared.
        parameters.HourPackageHolidayFixedValue = string.IsNullOrEmpty(ASPxSpinEditHourPackageHolidayFixedValue.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageHolidayFixedValue.Text); //HourPackageHolidayFixedValue
        parameters.HourPackageHolidayMinTimeToUseFixedValue = string.IsNullOrEmpty(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text) ? 0 : Convert.ToInt32(ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text); //HourPackageHolidayMinTimeToUseFixedValue
        parameters.HourPackageRoundUp = ASPxCheckBoxhourPackageRoundUp.Checked;
        parameters.HourPackageAutoDisapproveExtraHoursOnApprove = ASPxCheckBoxHourPackageAutoDisapproveExtraHoursOnApprove.Checked;

        // The yearly limit is entered as "hours:minutes" and stored as total minutes. For example,
        // "12:30" gives 12 * 60 + 30 = 750. Text without exactly one ':' or with a non-integer
        // part is stored as 0.
        var hourPackageMaxYearMinutes = 0;
        // Split(':') on text with no ':' gives one element, so minutes typed as plain "750" fail
        // the Length == 2 test and are stored as 0. "1:2:3" gives three elements and is stored as
        // 0 too.
        var splitHourPackageMaxYearMinutes = ASPxTextBoxHourPackageMaxYearMinutes.Text.Split(':');
        // There is no range check, so "1:75" gives 135, and a negative hour part gives a negative
        // total.
        if (splitHourPackageMaxYearMinutes.Length == 2 && int.TryParse(splitHourPackageMaxYearMinutes[0], out int hoursToStartTimeBankYear) && int.TryParse(splitHourPackageMaxYearMinutes[1], out int minutesToStartTimeBankYear))
        {
            // C# integer arithmetic is unchecked unless the project turns checking on. A very
            // large hour part then wraps around instead of throwing.
            hourPackageMaxYearMinutes = hoursToStartTimeBankYear * 60 + minutesToStartTimeBankYear;
        }

        // The result is stored even when the text was malformed, so malformed text replaces the
        // earlier yearly limit with 0.
        parameters.HourPackageMaxYearMinutes = hourPackageMaxYearMinutes; //HourPackageMaxYearMinutes

        // The same "h:mm" to minutes conversion, for the negative yearly limit. For example,
        // "2:15" gives 135. Malformed text gives 0.
        var ASPxTextBoxHourPackageMaxYearMinutesNegativeValue = 0;
        // int.TryParse accepts leading and trailing spaces in each part, so " 2 : 15 " still gives
        // 135.
        var split = ASPxTextBoxHourPackageMaxYearMinutesNegative.Text.Split(':');
        if (split.Length == 2 && int.TryParse(split[0], out int hoursToStartTimeBankYearNegativeValue) && int.TryParse(split[1], out int minutesToStartTimeBankYearNegativeValue))
        {
            // The minutes keep their own sign when added. For example, "-2:15" gives -120 + 15 =
            // -105, not -135.
            ASPxTextBoxHourPackageMaxYearMinutesNegativeValue = hoursToStartTimeBankYearNegativeValue * 60 + minutesToStartTimeBankYearNegativeValue;
        }

        parameters.HourPackageMaxYearMinutesNegative = ASPxTextBoxHourPackageMaxYearMinutesNegativeValue; //HourPackageMaxYearMinutesNegative

        // The same conversion again, for the minutes carried into the next year. Malformed text
        // gives 0.
        var transitionTimeValue = 0;
        // This is the carry-over into the next year. For example, "7:00" gives 7 * 60 + 0 = 420
        // minutes.
        var transitionTime = ASPxTextBoxHourPackageYearTransitionMinutes.Text.Split(':');
        if (transitionTime.Length == 2 && int.TryParse(transitionTime[0], out int hoursTransitionTime) && int.TryParse(transitionTime[1], out int minutesTransitionTime))
        {
            transitionTimeValue = hoursTransitionTime * 60 + minutesTransitionTime;
        }

        // As with the two yearly limits, malformed text stores 0 and does not keep the earlier
        // value.
        parameters.HourPackageYearTransitionMinutes = transitionTimeValue; // HourPackageYearTransitionMinutes

        // This value is converted by ParseHourPackageDurationTextToMinutes, not by the inline
        // split used just above, so its handling of malformed text is that method's own.
        parameters.HourPackageExtraHoursForOnePackageHour = ParseHourPackageDurationTextToMinutes(ASPxTextBoxHourPackageExtraHoursForOnePackageHour.Text);

        // If no visitor group is selected, an empty string is stored.
        parameters.DefaultVisitorGroups = ASPxComboBoxDefaultVisitorGroups.SelectedItem != null ? ASPxComboBoxDefaultVisitorGroups.SelectedItem.Value.ToString() : "";

        //Novos parametros de visitantes

        parameters.AllowAccessOnAbsences = ASPxCheckBoxAllowAccessOnAbsences.Checked;
        // The access flags for absences, holidays and vacations are stored separately. Each one
        // can be set without the others.
        parameters.AllowAccessOnHolidays = ASPxCheckBoxAllowAccessOnHolidays.Checked;
        parameters.AllowAccessOnVacations = ASPxCheckBoxAllowAccessOnVacations.Checked;
        parameters.AntiPassbackEmployees = ASPxCheckBoxAntiPassbackEmployees.Checked;

        // AntiPassback and AntiPassbackReset are stored as given. The reset flag is kept even when
        // AntiPassback itself is off.
        parameters.AntiPassback = ASPxCheckBoxIsAntiPassback.Checked;
        parameters.AntiPassbackReset = ASPxCheckBoxIsAntiPassbackReset.Checked;
        parameters.OpenButtonsVisible = ASPxCheckBoxIsOpenButtonsVisible.Checked;
        parameters.ShowNameInDashboardEmployees = ASPxCheckBoxShowNameInDashboardEmployees.Checked;
        parameters.DoNotDiscountInSameSchedule = ASPxCheckBoxDoNotDiscountInSameSchedule.Checked;
        parameters.NumberOfDaysToCalcCapacity = Convert.ToInt32(ASPxSpinEditNumberOfDaysToCalcCapacity.Value);
        // The minimum and maximum visitor intervals are stored without checking that the minimum
        // is below the maximum.
        parameters.MinIntervalVisitors = Convert.ToInt32(ASPxSpinEditMinIntervalVisitors.Value);
        parameters.MaxIntervalVisitors = Convert.ToInt32(ASPxSpinEditMaxIntervalVisitors.Value);
        parameters.TimeToAllowVisitorAccessMovements = Convert.ToInt32(ASPxSpinEditTimeToAllowVisitorAccessMovements.Value);
        parameters.TimeInSecondsToRefreshCountPeopleDashboard = Convert.ToInt32(ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value);
        // The anti-passback time and both tolerances are stored as the time edits' DateTime
        // values, the same way as the night-shift bounds above.
        parameters.AntiPassbackTime = ASPxTimeEditAntiPassbackTime.DateTime;
        parameters.ToleranceEntry = ASPxTimeEditToleranceEntry.DateTime;
        parameters.ToleranceOut = ASPxTimeEditToleranceOut.DateTime;

        // The employee validation flags are copied one to one. Nothing checks them against the
        // data already stored for employees.
        parameters.ValidateEmployeeEnable = ASPxCheckBoxValidateEmployeeEnable.Checked;
        parameters.ValidateEmployeeIdentityTicketDate = ASPxCheckBoxValidateEmployeeIdentityTicketDate.Checked;
        parameters.ValidateEmployeeAptitudeExams = ASPxCheckBoxValidateEmployeeAptitudeExams.Checked;
        parameters.ValidateEmployeeA1 = ASPxCheckBoxValidateEmployeeA1.Checked;

        // The identity provider URLs and entity ids are stored as typed. Turning on AzureAdEnabled
        // while these boxes are empty is not rejected in this method.
        parameters.AzureAdEnabled = ASPxCheckBoxAzureAdEnabled.Checked;
        parameters.AzureAdIdpLoginUrl = ASPxTextBoxAzureAdIdpLoginUrl.Text;
        parameters.AzureAdIdpEntityId = ASPxTextBoxAzureAdIdpEntityId.Text;
        parameters.AzureAdIdpLogoutUrl = ASPxTextBoxAzureAdIdpLogoutUrl.Text;
        parameters.AzureAdSpEntityId = ASPxTextBoxAzureAdSpEntityId.Text;

        //Save Parameters
        Logic.Parameters.SaveParameters(Logic.Parameters.ParametersDto, parameters);
        // Reloads from storage, so the cloud flag below reads the saved value rather than the
        // copy.
        Logic.LoadParameters(TimeTrackLogic.PicturesPath, true);

        // Pushes the cloud flag to the database layer after the reload, so it matches what was
        // stored.
        DbMethods.SetSendToCloud(Logic.Parameters.ParametersDto.SendToCloud);

        //Show MessageBox
        ShowAlertBox(Resx.DataSavedSuccessfully, "Success");
    }
    #endregion
}
