/*
 * Sets the localized titles, captions and tooltips of the parameters page. It is another part of
 * the same partial Configuration page class that holds the banked hours handlers. Its one method,
 * loadLanguageResources, first places the page in the navigation and passes two grids to a
 * base-page helper. It then works through the tab titles, field labels and checkbox captions
 * roughly in screen order, and ends with the banked hours controls. Many of those same controls
 * have their Enabled, Checked or Value changed by updateFields and the exclusivity handlers.
 * Because this method writes only Text and ToolTip, the two kinds of update do not overwrite each
 * other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DevExpress.Web;
using track.application;
using track.infrastructure.integration;
using track.resources.Resources.Localization;


public partial class Configuration : BasePageExtended
{
    /// <summary>
    /// Fills every tab title, label caption, checkbox caption and tooltip on the parameters screen
    /// from the current culture's Resx strings. It sets only Text and ToolTip, never control
    /// values, so it can run on every request without touching what the user has entered. Every
    /// control named here must already exist in the page markup.
    /// </summary>
    private void loadLanguageResources()
    {
        // The breadcrumb is set before any control text. It receives the localized section name
        // first and the page name second.
        UpdateBreadcrumbText(Resx.Settings, Resx.Parameters);
        // Unlike the breadcrumb, the menu keys are fixed strings rather than Resx lookups, so the
        // same two keys are passed whatever the current culture is.
        SetActiveMenuItems("ParentSettings", "Parameters");
        // Both grids get their column and pager texts from the shared base-page helper rather than
        // from this method.
        ConfigureGridResources(ASPxGridView1);
        // Only these two grids are passed to the helper here. The vacation enhancement rule grid,
        // which the hour package code edits, is not passed to it in this method.
        ConfigureGridResources(ASPxGridViewReasons);

        // The save button and the page header are captioned outside the tab sequence, so their
        // text does not depend on how the tabs are ordered.
        ButtonSave.Text = Resx.Save;
        PageHeaderLabel.Text = Resx.Parameters;

        // Tab titles are matched by position, not by name, so the order here must follow the order
        // of TabPages in the markup. Moving, adding or removing a tab shifts every title after it.
        // If fewer than eleven tabs exist, the index lookup throws.
        ASPxPageControl1.TabPages[0].Text = Resx.CompanyData;
        // For example, a tab inserted at position 1 in the markup would put this title on the new
        // tab. Every title from here on would then sit one tab too early, and the last tab would
        // keep its markup text.
        ASPxPageControl1.TabPages[1].Text = Resx.DataAnalysis;
        ASPxPageControl1.TabPages[2].Text = Resx.ExtraHours;
        // The banked hours title is placed at index 3. Its controls are captioned in the final
        // block of this method.
        ASPxPageControl1.TabPages[3].Text = Resx.PackageHours;
        ASPxPageControl1.TabPages[4].Text = Resx.AbsencesDelays;
        ASPxPageControl1.TabPages[5].Text = Resx.Vacations;
        // The email tab title comes from its own resource. The SMTP fields that belong with it are
        // captioned further down, in the email block.
        ASPxPageControl1.TabPages[6].Text = Resx.EmailConfig;
        // The " / App Mobile" suffix is a fixed literal, so it appears untranslated in every
        // culture after the localized word.
        ASPxPageControl1.TabPages[7].Text = Resx.Mobile + " / App Mobile";
        ASPxPageControl1.TabPages[8].Text = Resx.Approvals;
        ASPxPageControl1.TabPages[9].Text = Resx.OthersM;
        // This title is a literal, not a resource, so it reads the same in every language.
        ASPxPageControl1.TabPages[10].Text = "Portal";

        // The trailing colon is added in code for each field label, so the resource strings
        // themselves are expected to carry no colon. Adding one in the .resx would show "::".
        ASPxLabelCompanyName.Text = Resx.CompanyName + ":";
        // The company data labels all follow the caption-plus-colon pattern, and none of them
        // receives a tooltip, so this group of fields shows no hover hints.
        ASPxLabelPostalCode.Text = Resx.PostalCode + ":";
        ASPxLabelEmail.Text = Resx.CompanyEmail + ":";
        ASPxLabelNIF.Text = Resx.Tin + ":";
        ASPxLabelCity.Text = Resx.City + ":";
        ASPxLabelPhone.Text = Resx.Phone + ":";
        ASPxLabelAddress.Text = Resx.Address + ":";
        ASPxLabelCountry.Text = Resx.Country + ":";
        ASPxLabelFax.Text = Resx.Fax + ":";

        // Resx is a generated class with one property per key. A resource that is renamed or
        // removed therefore stops a line like this from compiling, rather than leaving blank text
        // on the page.
        ButtonBack.Text = Resx.Return;

        // The caption is joined as Logo + " " + Resolution + "(225px x 75px):". There is no space
        // before the parenthesis, and the size hint is fixed text that is not translated.
        ASPxLabelLogo.Text = Resx.Logo + " " + Resx.Resolution + "(225px x 75px):";

        // From here on, most checkboxes follow a pair rule: Text comes from a resource, and
        // ToolTip comes from the resource with the same name plus an Info suffix. Adding a new
        // option means adding both keys to the resource file.
        ASPxCheckBoxAutomaticOutOnDayEnd.Text = Resx.CheckOutAutomatically;
        ASPxCheckBoxAutomaticOutOnDayEnd.ToolTip = Resx.CheckOutAutomaticallyInfo;
        ASPxCheckBoxAutoAnaliseMovs.Text = Resx.AutomaticAnalysisOfMovements;
        ASPxCheckBoxAutoAnaliseMovs.ToolTip = Resx.AutomaticAnalysisOfMovementsInfo;
        ASPxCheckBoxAutomaticRecalc.Text = Resx.AutomaticRecalculationOfTheData;
        ASPxCheckBoxAutomaticRecalc.ToolTip = Resx.AutomaticRecalculationOfTheDataInfo;
        ASPxCheckBoxMovsOnInit.Text = Resx.CheckingMovementsInStart;
        ASPxCheckBoxMovsOnInit.ToolTip = Resx.CheckingMovementsInStartInfo;
        ASPxLabelTimeToCheckOnStart.Text = Resx.CheckAtStartDays + ":";
        // For numeric and picker fields, the label gets the caption and the editor beside it gets
        // the "Info" tooltip, so the hint shows when hovering over the input box rather than the
        // label.
        ASPxSpinEditTimeToCheckOnStart.ToolTip = Resx.CheckAtStartDaysInfo;
        // The minimal time between movements is a minute value, as its resource name shows. This
        // line captions its label and the next line gives its spin edit the hint.
        ASPxLabelTimeBetweenMovs.Text = Resx.MovementsMinimalTimeMinutes + ":";
        ASPxSpinEditTimeBetweenMovs.ToolTip = Resx.MovementsMinimalTimeMinutesInfo;
        // The access movement classification time and the time to skip task movements follow the
        // same label-and-editor pattern as the field above.
        ASPxLabelTimeBetweenAccessMovs.Text = Resx.TimeForAccessMovimentsClassification + ":";
        ASPxSpinEditTimeBetweenAccessMovs.ToolTip = Resx.TimeForAccessMovimentsClassificationInfo;
        ASPxLabelTimeIgnoreTaskMovs.Text = Resx.TimeSkipTasksMovements + ":";
        ASPxSpinEditTimeIgnoreTaskMovs.ToolTip = Resx.TimeSkipTasksMovementsInfo;
        // The labour code classification, automatic task closing, future-dated movements and
        // ignore-seconds options are four checkboxes, each following the caption and Info tooltip
        // rule.
        ASPxCheckBoxAccessTimeMovimentWithWorkCode.Text = Resx.AccessMovementsAttendanceClassifiedAccordingLaborCodes;
        ASPxCheckBoxAccessTimeMovimentWithWorkCode.ToolTip = Resx.AccessMovementsAttendanceClassifiedAccordingLaborCodesInfo;
        ASPxCheckBoxAutomaticCloseTask.Text = Resx.FinishTasksWithAttendanceMovements;
        ASPxCheckBoxAutomaticCloseTask.ToolTip = Resx.FinishTasksWithAttendanceMovementsInfo;
        ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Text = Resx.IgnoreTerminalsMovementsWithDateHigherThanToday;
        ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.ToolTip = Resx.IgnoreTerminalsMovementsWithDateHigherThanTodayInfo;
        ASPxCheckBoxIgnoreSecondsOfMovements.Text = Resx.IgnoreSecondsOfMovements;
        ASPxCheckBoxIgnoreSecondsOfMovements.ToolTip = Resx.IgnoreSecondsOfMovementsInfo;

        // The extra hours block starts here with six checkbox pairs, running down to the option
        // that rounds parameterized overtime. The time and limit fields follow them.
        ASPxCheckBoxWorkHoursOnlyInScheduleTime.Text = Resx.WorkHoursOvertimeRecordedInPeriodTime;
        ASPxCheckBoxWorkHoursOnlyInScheduleTime.ToolTip = Resx.WorkHoursOvertimeRecordedInPeriodTimeInfo;
        ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Text = Resx.DefinedPeriodInTimeOfToleranceDoesNotAccountForOvertime;
        ASPxCheckBoxExtraHoursDiscountTolerancePeriod.ToolTip = Resx.DefinedPeriodInTimeOfToleranceDoesNotAccountForOvertimeInfo;
        ASPxCheckBoxIgnoreExtraHours.Text = Resx.IgnoreExtraHours;
        ASPxCheckBoxIgnoreExtraHours.ToolTip = Resx.IgnoreExtraHoursInfo;
        ASPxCheckBoxHiddeExtraHours.Text = Resx.HideExtraHoursOnDaysWithDefinedScale;
        ASPxCheckBoxHiddeExtraHours.ToolTip = Resx.HideExtraHoursOnDaysWithDefinedScaleInfo;
        ASPxCheckBoxExtraTime3030.Text = Resx.OvertimeWithFixedValueSetValueBelow;
        ASPxCheckBoxExtraTime3030.ToolTip = Resx.OvertimeWithFixedValueSetValueBelowInfo;
        ASPxCheckBoxRoundParamExtraHours.Text = Resx.RoundParameterizedOvertime;
        ASPxCheckBoxRoundParamExtraHours.ToolTip = Resx.RoundParameterizedOvertimeInfo;

        // The minimum time for extra hours puts its caption on the label and its hint on the spin
        // edit beside it.
        ASPxLabelMinTimeForExtraHours.Text = Resx.TimeExtraTime + ":";
        ASPxSpinEditMinTimeForExtraHours.ToolTip = Resx.TimeExtraTimeInfo;
        ASPxCheckBoxDiscountOneHourDinnerAfter20h.Text = Resx.DiscountingOneHourDinner;
        ASPxCheckBoxDiscountOneHourDinnerAfter20h.ToolTip = Resx.DiscountingOneHourDinnerInfo;
        // The start and end of night overtime get captions only. Their editors receive no tooltip
        // in this method.
        ASPxLabelStartNightExtraHours.Text = Resx.StartOfNightOvertime + ":";
        ASPxLabelEndNightExtraHours.Text = Resx.EndOfNightOvertime + ":";
        // Five maximum limits follow: working days, non-working days, week, month and year. Each
        // pairs a colon-ended label with an Info tooltip on its spin edit.
        ASPxLabelMaxExtraHoursWorkDays.Text = Resx.MaximumExtraHoursWorkingDays + ":";
        ASPxSpinEditMaxExtraHoursWorkDays.ToolTip = Resx.MaximumExtraHoursWorkingDaysInfo;
        ASPxLabelMaxExtraHoursNotWorkDays.Text = Resx.MaximumExtraHoursNotWorkingDays + ":";
        ASPxSpinEditMaxExtraHoursNotWorkDays.ToolTip = Resx.MaximumExtraHoursNotWorkingDaysInfo;
        ASPxLabelMaxExtraHoursWeek.Text = Resx.MaximumExtraHoursPerWeek + ":";
        ASPxSpinEditMaxExtraHoursWeek.ToolTip = Resx.MaximumExtraHoursPerWeekInfo;
        ASPxLabelMaxExtraHoursMonth.Text = Resx.MaximumExtraHoursPerMonth + ":";
        ASPxSpinEditMaxExtraHoursMonth.ToolTip = Resx.MaximumExtraHoursPerMonthInfo;
        ASPxLabelMaxExtraHoursYear.Text = Resx.MaximumExtraHoursPerYear + ":";
        ASPxSpinEditMaxExtraHoursYear.ToolTip = Resx.MaximumExtraHoursPerYearInfo;
        ASPxLabelDoNotCountExtraHoursBefore.Text = Resx.NotCountingExtraHoursBefore + ":";
        // In this block, this time editor is the one non-spin editor that gets a tooltip. Its
        // caption stays on the label to its left.
        ASPxTimeEditDoNotCountExtraHoursBefore.ToolTip = Resx.NotCountingExtraHoursBeforeInfo;
        ASPxCheckBoxExtraHoursSundayFullTime.Text = Resx.SundayWorkGoesAllForExtraHoursEvenWithSchedule;
        ASPxCheckBoxExtraHoursSundayFullTime.ToolTip = Resx.SundayWorkGoesAllForExtraHoursEvenWithScheduleInfo;

        // The absences block: five checkbox pairs covering discounts from expected hours and the
        // cases in which an absence is added.
        ASPxCheckBoxDiscountAbsencesFromExpectedHours.Text = Resx.DiscountingAbsentFromExpectedHours;
        ASPxCheckBoxDiscountAbsencesFromExpectedHours.ToolTip = Resx.DiscountingAbsentFromExpectedHoursInfo;
        ASPxCheckBoxAbsenceInNotFullWork.Text = Resx.AddAbsenceIfEmployeeDoesNotWorkFullTime;
        ASPxCheckBoxAbsenceInNotFullWork.ToolTip = Resx.AddAbsenceIfEmployeeDoesNotWorkFullTimeInfo;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Text = Resx.AddAbsenceInCaseOfDelayOrEarlyDeparture;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.ToolTip = Resx.AddAbsenceInCaseOfDelayOrEarlyDepartureInfo;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Text = Resx.AddAbsenceInCaseOfDelayOrEarlyExitInBreaks;
        ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.ToolTip = Resx.AddAbsenceInCaseOfDelayOrEarlyExitInBreaksInfo;
        ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Text = Resx.AddAbsenceIfEmployeeDoesNotMeetFixedSchedule;
        ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.ToolTip = Resx.AddAbsenceIfEmployeeDoesNotMeetFixedScheduleInfo;

        // The three delay checkboxes decide how late time and break time are treated. Each follows
        // the pair rule.
        ASPxCheckBoxAlwaysDiscountLateTime.Text = Resx.AlwaysRemoveTheBackwardnessOfTheWorkingHours;
        ASPxCheckBoxAlwaysDiscountLateTime.ToolTip = Resx.AlwaysRemoveTheBackwardnessOfTheWorkingHoursInfo;
        ASPxCheckBoxToleranceCountToLateEntry.Text = Resx.CountToleranceInTheAbsenceOfDelay;
        ASPxCheckBoxToleranceCountToLateEntry.ToolTip = Resx.CountToleranceInTheAbsenceOfDelayInfo;
        ASPxCheckBoxBreakCountToLateTime.Text = Resx.CountBreakTimesInDelays;
        ASPxCheckBoxBreakCountToLateTime.ToolTip = Resx.CountBreakTimesInDelaysInfo;

        // The monthly delay limit is in minutes, as the Min ending of its resource name shows. The
        // hint goes on the spin edit.
        ASPxLabelMaxLate.Text = Resx.DelayLimitPerMonthMin + ":";
        ASPxSpinEditMaxLate.ToolTip = Resx.DelayLimitPerMonthMinInfo;

        ASPxCheckBoxAbsenceInNotApprove.Text = Resx.AddAbsenceIfUnapprovedAbsences;
        ASPxCheckBoxAbsenceInNotApprove.ToolTip = Resx.AddAbsenceIfUnapprovedAbsencesInfo;

        // Both server fields are captioned here, but only the IP text box gets a tooltip.
        ASPxLabelIpServer.Text = Resx.IpServer + ":";
        ASPxLabelServerPort.Text = Resx.PortServer + ":";
        ASPxTextBoxIpServer.ToolTip = Resx.IpServerInfo;
        // The report display options start here. The checkboxes for every day, absence colours,
        // blank spaces, holidays and effective hours each follow the pair rule.
        ASPxCheckBoxAllDaysInReports.Text = Resx.PresentEveryDayInReports;
        ASPxCheckBoxAllDaysInReports.ToolTip = Resx.PresentEveryDayInReportsInfo;
        ASPxCheckBoxShowAbsencesColor.Text = Resx.PresentReportsWithColorsOfAbsences;
        ASPxCheckBoxShowAbsencesColor.ToolTip = Resx.PresentReportsWithColorsOfAbsencesInfo;
        ASPxCheckBoxshowBlankSpacesInOddMovements.Text = Resx.ShowBlankSpacesInOddMovements;
        ASPxCheckBoxshowBlankSpacesInOddMovements.ToolTip = Resx.ShowBlankSpacesInOddMovementsInfo;
        ASPxCheckBoxIgnoreHolidays.Text = Resx.TheHolidaysAreIgnored;
        ASPxCheckBoxIgnoreHolidays.ToolTip = Resx.TheHolidaysAreIgnoredInfo;
        ASPxCheckBoxFullEffectiveHours.Text = Resx.ShowInEffectiveHoursAllWorkTime;
        ASPxCheckBoxFullEffectiveHours.ToolTip = Resx.ShowInEffectiveHoursAllWorkTimeInfo;
        // The time zone and default schedule combo boxes take their Info tooltip on the combo
        // itself, as the spin edits do. The label next to each carries only the caption.
        ASPxLabelGmtTime.Text = Resx.TimeZone + ":";
        ASPxComboBoxGmtTime.ToolTip = Resx.TimeZoneInfo;
        ASPxLabelDefaultSchedule.Text = Resx.DefaultScale + ":";
        ASPxComboBoxDefaultSchedule.ToolTip = Resx.DefaultScaleInfo;
        ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Text = Resx.NeedToBeInZoneForMovimentsBeAccepted;
        ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.ToolTip = Resx.NeedToBeInZoneForMovimentsBeAcceptedInfo;

        // Four approval-by-levels checkboxes come first: general, vacations, absences and
        // movements. Each one carries both its caption and its Info tooltip.
        ASPxCheckBoxApprovalByLevels.Text = Resx.ApprovalLevels;
        ASPxCheckBoxApprovalByLevels.ToolTip = Resx.ApprovalLevelsInfo;
        ASPxCheckBoxApprovalByLevelsVacations.Text = Resx.ApprovalLevelsVacations;
        ASPxCheckBoxApprovalByLevelsVacations.ToolTip = Resx.ApprovalLevelsVacationsInfo;
        ASPxCheckBoxApprovalByLevelsAbsences.Text = Resx.ApprovalLevelsAbsences;
        ASPxCheckBoxApprovalByLevelsAbsences.ToolTip = Resx.ApprovalLevelsAbsencesInfo;
        ASPxCheckBoxApprovalByLevelsMoviments.Text = Resx.ApprovalLevelsMoviments;
        ASPxCheckBoxApprovalByLevelsMoviments.ToolTip = Resx.ApprovalLevelsMovimentsInfo;
        // The level-up option has a tooltip, but the day-count label after it and the
        // required-approvals label below get captions only. Their editors receive no tooltip here.
        ASPxCheckBoxApprovalLevelUp.Text = Resx.ApprovalLevelsIfNoChange;
        ASPxCheckBoxApprovalLevelUp.ToolTip = Resx.ApprovalLevelsIfNoChangeInfo;
        ASPxLabelNumberDaysToLevelUpApproval.Text = Resx.NumberDaysToLevelUpApproval + ":";
        ASPxCheckBoxRequiredNumberOfApprovals.Text = Resx.RequiredNumberOfUpperApprovals;
        ASPxCheckBoxRequiredNumberOfApprovals.ToolTip = Resx.RequiredNumberOfUpperApprovalsInfo;
        ASPxLabelNumberRequiredApprovals.Text = Resx.NumerRequiredApprovals + ":";
        // The required-approval checkboxes for vacations, absences, movements, extra hours and the
        // three employee operations each follow the pair rule.
        ASPxCheckBoxApprovalVacationsRequired.Text = Resx.RequiredApprovalVacation;
        ASPxCheckBoxApprovalVacationsRequired.ToolTip = Resx.RequiredApprovalVacationInfo;
        ASPxCheckBoxApprovalAbsencesRequired.Text = Resx.RequiredApprovalOfAbsences;
        ASPxCheckBoxApprovalAbsencesRequired.ToolTip = Resx.RequiredApprovalOfAbsencesInfo;
        ASPxCheckBoxApprovalMovimentsRequired.Text = Resx.RequiredApprovalMovements;
        ASPxCheckBoxApprovalMovimentsRequired.ToolTip = Resx.RequiredApprovalMovementsInfo;
        ASPxCheckBoxApprovalExtraHoursRequired.Text = Resx.RequiredApprovalExtraHours;
        ASPxCheckBoxApprovalExtraHoursRequired.ToolTip = Resx.RequiredApprovalExtraHoursInfo;
        ASPxCheckBoxApprovalNewEmployeesRequired.Text = Resx.RequiredApprovalForCreationOfNewEmployees;
        ASPxCheckBoxApprovalNewEmployeesRequired.ToolTip = Resx.RequiredApprovalForCreationOfNewEmployeesInfo;
        ASPxCheckBoxApprovalEditEmployeesRequired.Text = Resx.RequiredApprovalForEditionOfEmployees;
        ASPxCheckBoxApprovalEditEmployeesRequired.ToolTip = Resx.RequiredApprovalForEditionOfEmployeesInfo;
        ASPxCheckBoxApprovalDeleteEmployeesRequired.Text = Resx.RequiredApprovalForDisposalOfEmployees;
        ASPxCheckBoxApprovalDeleteEmployeesRequired.ToolTip = Resx.RequiredApprovalForDisposalOfEmployeesInfo;
        ASPxCheckBoxNeedApprovedBySuperior.Text = Resx.AlwaysNeededApprovalFromAdministrators;
        ASPxCheckBoxNeedApprovedBySuperior.ToolTip = Resx.AlwaysNeededApprovalFromAdministratorsInfo;
        ASPxCheckBoxAutomaticApproveSystemFaults.Text = Resx.ApplicationFaultsAutomaticallyApproved;
        ASPxCheckBoxAutomaticApproveSystemFaults.ToolTip = Resx.ApplicationFaultsAutomaticallyApprovedInfo;

        // The work code classification option for time movements is captioned here, apart from the
        // approval group above it.
        ASPxCheckBoxMovimentsAssiduity.Text = Resx.TimeMovementsClassifiedWithWorkCode;
        ASPxCheckBoxMovimentsAssiduity.ToolTip = Resx.TimeMovementsClassifiedWithWorkCodeInfo;

        // This label's resource has no matching "Info" tooltip, so only the caption is set.
        ASPxLabelDescription.Text = Resx.DescriptionToAppearInDaysWithoutSchedule + ":";

        // The older-vacations approval option follows the pair rule, like the approval checkboxes
        // above.
        ASPxCheckBoxApprovalOlderVacationsRequired.Text = Resx.ApprovalOlderVacationsRequired;
        ASPxCheckBoxApprovalOlderVacationsRequired.ToolTip = Resx.ApprovalOlderVacationsRequiredInfo;

        // This checkbox does not follow the pair rule. Its tooltip comes from a resource named
        // after the whole sentence, not from the caption key plus Info.
        ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Text = Resx.RequiredApprovalOfMovementsOutsideWorkingHours;
        ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.ToolTip = Resx.WithThisOptionActiveAllMovementsMadeOutsideTheWorkingPeriodWillHaveToBeApproved;
        // The login, cloud and monitor resource keys start with a lower-case letter. C# property
        // names are case sensitive, so they must be written exactly this way.
        ASPxCheckBoxLoginAD.Text = Resx.loginAD;

        ASPxCheckBoxLoginAD.ToolTip = Resx.loginADInfo;

        ASPxCheckBoxSendToCloud.Text = Resx.sendToCloud;

        ASPxCheckBoxSendToCloud.ToolTip = Resx.sendToCloudInfo;

        ASPxCheckBoxUseMonitor.Text = Resx.useMonitor;
        ASPxCheckBoxUseMonitor.ToolTip = Resx.useMonitorInfo;

        // The dashboard movement options: a checkbox that shows only the last movement, and a
        // label and editor pair for the number of days.
        ASPxCheckBoxMovimentApplication.Text = Resx.MovimentsDashboardShowOnlyLastMov;
        ASPxCheckBoxMovimentApplication.ToolTip = Resx.MovimentsDashboardShowOnlyLastMovInfo;

        ASPxLabelDaysMov.Text = Resx.MovimentsDashBoardNumberDays + ":";
        ASPxSpinEditDaysMov.ToolTip = Resx.MovimentsDashBoardNumberDaysInfo;

        // The period start day and the number of days to change period are label-and-editor pairs.
        // The hint goes on each spin edit.
        ASPxLabelFirstDay.Text = Resx.StartDayOfPeriod + ":";
        ASPxSpinEditFirstDay.ToolTip = Resx.StartDayOfPeriodInfo;

        ASPxLabelNumberDaysToPass.Text = Resx.NumberOfDaysToChangePeriod + ":";
        ASPxSpinEditNumberDaysToPass.ToolTip = Resx.NumberOfDaysToChangePeriodInfo;

        // The SMTP server, port, login, password, timeout, sender email and sender name get
        // colon-ended labels only. None of their editors receive a tooltip here.
        ASPxLabelSendServerEmails.Text = Resx.SmtpServer + ":";
        ASPxLabelPortSend.Text = Resx.SmtpPort + ":";
        ASPxCheckBoxUseSmtp.Text = Resx.UseReplay;
        ASPxCheckBoxUseSmtp.ToolTip = Resx.UseReplayInfo;
        ASPxCheckBoxSendEmailsHtml.Text = Resx.SendEmailsHtml;
        ASPxCheckBoxSendEmailsHtml.ToolTip = Resx.SendEmailsHtmlInfo;
        // The SSL checkbox is the only SMTP option in this block that is captioned without a
        // tooltip.
        ASPxCheckBoxSslSend.Text = Resx.SmtpSsl;
        ASPxCheckBoxSendCredentials.Text = Resx.SmtpUseCredentials;
        ASPxCheckBoxSendCredentials.ToolTip = Resx.SmtpUseCredentialsInfo;
        ASPxLabelLoginSend.Text = Resx.SmtpLogin + ":";
        ASPxLabelPassword.Text = Resx.SmtpPassword + ":";
        ASPxLabelTimeSend.Text = Resx.SmtpTimeout + ":";
        ASPxLabelEmailSend.Text = Resx.SmtpEmail + ":";
        ASPxLabelNameSend.Text = Resx.SmtpName + ":";

        // The two-factor block: one checkbox pair, a maximum-minutes label, and then the email and
        // SMS code options.
        ASPxCheckBoxNeedTwoFactors.Text = Resx.NeedTwoFactorAuth;
        ASPxCheckBoxNeedTwoFactors.ToolTip = Resx.NeedTwoFactorAuthInfo;
        ASPxLabelMaxMinutes.Text = Resx.MaxMinutesAuth + ":";
        // Here the tooltip goes on the label itself, not on the editor next to it.
        ASPxLabelMaxMinutes.ToolTip = Resx.MaxMinutesAuthInfo;
        // The email and SMS authentication code checkboxes both follow the pair rule.
        ASPxCheckBoxCodeAuth.Text = Resx.AuthCodeEmail;
        ASPxCheckBoxCodeAuth.ToolTip = Resx.AuthCodeEmailInfo;
        ASPxCheckBoxCodeAuthSms.Text = Resx.AuthCodeSms;
        ASPxCheckBoxCodeAuthSms.ToolTip = Resx.AuthCodeSmsInfo;

        // The department vacation limit puts its caption on the label and its hint on the spin
        // edit.
        ASPxLabelNumFuncMax.Text = Resx.LimitDepartmentVacations + ":";
        ASPxSpinEditNumFuncMax.ToolTip = Resx.LimitDepartmentVacationsInfo;

        // The four weekend and holiday colour labels carry their hint on the label itself. Their
        // neighbouring editors get no tooltip here.
        ASPxLabelBackColor.Text = Resx.WeekendsBackColor + ":";
        ASPxLabelBackColor.ToolTip = Resx.WeekendsBackColorInfo;

        ASPxLabelTextColor.Text = Resx.WeekendsTextColor + ":";
        ASPxLabelTextColor.ToolTip = Resx.WeekendsTextColorInfo;

        ASPxLabelCorFeriados.Text = Resx.HolidaysBackColor + ":";
        ASPxLabelCorFeriados.ToolTip = Resx.HolidaysBackColorInfo;

        ASPxLabelTextoFeriados.Text = Resx.HolidaysTextColor + ":";
        ASPxLabelTextoFeriados.ToolTip = Resx.HolidaysTextColorInfo;

        // The exceptions and approvals colour labels, by contrast, get captions only and no hints.
        ASPxLabelExceptionsBackColor.Text = Resx.ExceptionsBackColor + ":";
        ASPxLabelExceptionsTextColor.Text = Resx.ExceptionsTextColor + ":";

        ASPxLabelApprovalsBackColor.Text = Resx.ApprovalsBackColor + ":";
        ASPxLabelApprovalsTextColor.Text = Resx.ApprovalsTextColor + ":";

        // The regular pass label gets only a caption with a colon.
        ASPxLabelRegular.Text = Resx.RegularPass + ":";

        // From here through the personal-data checkboxes, only captions are set, so these controls
        // show no tooltip.
        ASPxCheckBoxPortalDemo.Text = Resx.PortalDemo;
        ASPxCheckBoxExtraHoursAssiduity.Text = Resx.ExtraHoursAssiduity;
        ASPxCheckBoxOptionHalfDay.Text = Resx.OptionHalfDay;
        ASPxCheckBoxDismarkVacations.Text = Resx.DismarkVacations;
        ASPxCheckBoxBirthdayDash.Text = Resx.BirthdayDash;
        ASPxCheckBoxThreeBirthday.Text = Resx.ThreeBirthday;
        ASPxCheckBoxNoEditNone.Text = Resx.NoEditNone;
        ASPxCheckBoxDataNasc.Text = Resx.EditDataNasc;
        ASPxCheckDataGenre.Text = Resx.EditDataGenre;
        ASPxCheckBoxDataCivil.Text = Resx.EditDataCivil;
        ASPxCheckBoxDataIdentification.Text = Resx.EditDataIdentification;
        ASPxCheckBoxDataDataIdentification.Text = Resx.EditDataDataIdentification;
        ASPxCheckBoxCityIdentification.Text = Resx.EditDataCityIdentification;
        ASPxCheckBoxNif.Text = Resx.EditDataNif;
        ASPxCheckBoxSecurity.Text = Resx.EditDataSecurity;
        ASPxCheckBoxPassport.Text = Resx.EditDataPassport;
        ASPxCheckBoxNumDependentes.Text = Resx.EditDataNumDependentes;
        ASPxCheckBoxNumChilds.Text = Resx.EditDataNumChilds;
        ASPxCheckBoxNationality.Text = Resx.EditDataNationality;
        ASPxCheckBoxHabilitations.Text = Resx.EditDataHabilitations;
        ASPxCheckBoxNib.Text = Resx.EditDataNib;
        ASPxCheckBoxAddress.Text = Resx.EditDataAddress;
        ASPxCheckBoxPostalCode.Text = Resx.EditDataPostalCode;
        ASPxCheckBoxCity.Text = Resx.EditDataCity;
        ASPxCheckBoxPersonalPhone.Text = Resx.EditDataPersonalPhone;
        ASPxCheckBoxMobilePhone.Text = Resx.EditDataMobilePhone;
        ASPxCheckBoxPersonalEmail.Text = Resx.EditDataPersonalEmail;
        ASPxCheckBoxEmergencyName.Text = Resx.EditDataEmergencyName;
        ASPxCheckBoxEmergencyContact.Text = Resx.EditDataEmergencyContact;
        ASPxCheckBoxSecondEmergencyContact.Text = Resx.EditDataSecondEmergencyContact;
        ASPxCheckBoxSecondNameContact.Text = Resx.EditDataSecondNameContact;
        ASPxCheckBoxShowBallon.Text = Resx.ShowBallonEditData;

        // After the personal-data captions, the pair rule resumes with the typology, monthly
        // absence, regeneration and late-time options.
        ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Text = Resx.TypologyExtraHoursOnlyOnDaysWithoutSchedule;
        ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.ToolTip = Resx.TypologyExtraHoursOnlyOnDaysWithoutScheduleInfo;

        ASPxCheckBoxAddMonthlyAbsence.Text = Resx.AddMonthlyAbsence;
        ASPxCheckBoxAddMonthlyAbsence.ToolTip = Resx.AddMonthlyAbsenceInfo;

        ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion.Text = Resx.DoNotRegenerateSystemAbsencesAfterManualDeletion;
        ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion.ToolTip = Resx.DoNotRegenerateSystemAbsencesAfterManualDeletionInfo;

        ASPxCheckBoxShowLateEvenWithAbsences.Text = Resx.ShowLateEvenWithAbsences;
        ASPxCheckBoxShowLateEvenWithAbsences.ToolTip = Resx.ShowLateEvenWithAbsencesInfo;

        // This label holds both its caption and its tooltip, as the maximum minutes label does,
        // instead of passing the hint to an editor.
        ASPxLabelToleranceAddAbsence.Text = Resx.MaxAbsencesWorkDays + ":";
        ASPxLabelToleranceAddAbsence.ToolTip = Resx.MaxAbsencesWorkDaysInfo;

        ASPxCheckBoxAutomaticStartAssiduity.Text = Resx.AutomaticStartAssiduity;
        ASPxCheckBoxAutomaticStartAssiduity.ToolTip = Resx.AutomaticStartAssiduityInfo;

        // The Sunday, Saturday and holiday options are three separate pairs. Nothing in this
        // method links their values.
        ASPxCheckBoxExtraHoursOnSundayGoesNormal.Text = Resx.ExtraHoursOnSundayGoesNormal;
        ASPxCheckBoxExtraHoursOnSundayGoesNormal.ToolTip = Resx.ExtraHoursOnSundayGoesNormalInfo;

        ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Text = Resx.ExtraHoursOnSaturdayGoesNormal;
        ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.ToolTip = Resx.ExtraHoursOnSaturdayGoesNormalInfo;

        ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Text = Resx.ExtraHoursOnHolidaysGoesNormal;
        ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.ToolTip = Resx.ExtraHoursOnHolidaysGoesNormalInfo;

        // The dashboard widget checkboxes get captions only. Each maps to one widget toggle on the
        // portal tab.
        ASPxCheckBoxPortalShowWidgetAlerts.Text = Resx.ShowAlertWidget;

        ASPxCheckBoxPortalShowWidgetNews.Text = Resx.ShowNewsWidget;

        ASPxCheckBoxPortalShowWidgetMoviments.Text = Resx.ShowMovimentWidget;

        ASPxCheckBoxPortalShowWidgetOccupation.Text = Resx.ShowOcupationWidget;

        ASPxCheckBoxPortalShowWidgetContingents.Text = Resx.ShowContingentWidget;

        ASPxCheckBoxPortalShowWidgetDevices.Text = Resx.PortalShowWidgetDevices;

        ASPxCheckBoxPortalShowWidgetMail.Text = Resx.PortalShowWidgetMail;

        ASPxCheckBoxPortalShowWidgetAudit.Text = Resx.PortalShowWidgetAudit;

        ASPxCheckBoxPortalShowWidgetComms.Text = Resx.PortalShowWidgetComms;

        // Unlike the widget checkboxes around it, this one reads its caption from a resource named
        // after the whole sentence, not from a PortalShowWidget key.
        ASPxCheckBoxPortalShowWidgetOccupationDevice.Text = Resx.ByDefaultDisplayTheOccupancyWidgetByTerminal;

        ASPxCheckBoxPortalShowWidgetExceptions.Text = Resx.PortalShowWidgetExceptions;

        ASPxCheckBoxPortalShowWidgetOccupationZones.Text = Resx.PortalShowWidgetOccupationZones;

        ASPxCheckBoxPortalShowWidgetMonthResume.Text = Resx.PortalShowWidgetMonthResume;

        ASPxCheckBoxPortalShowWidgetVacations.Text = Resx.PortalShowWidgetVacations;

        ASPxCheckBoxPortalShowWidgetWeekSchedule.Text = Resx.PortalShowWidgetWeekSchedule;

        ASPxCheckBoxPortalShowWidgetPerformance.Text = Resx.PortalShowWidgetPerformance;

        ASPxCheckBoxPortalShowWidgetBirthdays.Text = Resx.PortalShowWidgetBirthdays;

        // The local time, task mode and multiple selection checkboxes get captions only.
        ASPxCheckBoxUseLocalTime.Text = Resx.UseLocalTime;

        ASPxCheckBoxAllowTaskMode.Text = Resx.AllowTaskMode;

        ASPxCheckBoxAllowMultiSelect.Text = Resx.AllowViewingMultipleSelectionPageMobileApplication;

        // The test email label and the button next to it are captioned together, and neither
        // receives a tooltip.
        ASPxLabelEmailTest.Text = Resx.SendingEmail + ":";
        ASPxButtonTestSendEmail.Text = Resx.TestSendEmails;

        ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Text = Resx.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts;
        // The tooltip text is a long resource whose name spells out the rule: if the rest between
        // shifts is under 11 hours, the difference is added to the compensatory break.
        ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.ToolTip = Resx.WithThisOptionActiveTheCompensatoryRestIsCalculatedThroughTheRestHoursBetweenShiftsIfItIsLessThan11HTheDifferenceWillBeAddedToTheCompensatoryBreak;

        // The amount discounted from overtime is in minutes, as its resource name shows. The
        // editor gets the Info hint.
        ASPxLabelValueToDiscountFromExtraHours.Text = Resx.AmountToBeDiscountedForOvertimeMinutes + ":";
        ASPxSpinEditValueToDiscountFromExtraHours.ToolTip = Resx.AmountToBeDiscountedForOvertimeMinutesInfo;

        // As with the outside-schedule approval checkbox, this tooltip comes from a resource named
        // after the whole sentence.
        ASPxCheckBoxIgnoreCoordinates.Text = Resx.IgnoreMovementCoordinates;
        ASPxCheckBoxIgnoreCoordinates.ToolTip = Resx.WithThisOptionActiveAllMovementCoordinatesWillBeIgnored;

        // The by-levels approval for extra hours gets a caption only. The four by-level checkboxes
        // in the approvals block above carry Info tooltips as well.
        ASPxCheckBoxApprovalByLevelsExtraHours.Text = Resx.ApprovalOfExtraHoursByLevels;

        // The rejected-movements and outside-schedule extra hours options follow the pair rule.
        ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Text = Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDay;
        ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.ToolTip = Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDayInfo;

        ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Text = Resx.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours;
        ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.ToolTip = Resx.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHoursInfo;

        // The night work tolerance, the break time to remove and the minimum work time on days
        // without a schedule are three minute-valued pairs of label and editor.
        ASPxLabelToleranceNightWork.Text = Resx.ToleranceForNightWorkMinutes + ":";
        ASPxSpinEditToleranceNightWork.ToolTip = Resx.ToleranceForNightWorkMinutesInfo;

        ASPxLabelTimeToRemoveOnDayWithoutSchedule.Text = Resx.BreakTimeToBeRemovedOnDaysWithoutTimeMinutes + ":";
        ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.ToolTip = Resx.BreakTimeToBeRemovedOnDaysWithoutTimeMinutesInfo;

        ASPxLabelMinWorkTimeOnDayWithoutScheduleToRemoveTime.Text = Resx.MinimumWorkTimeToRemoveBreaksOnDaysWithoutTimeMinutes + ":";
        ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.ToolTip = Resx.MinimumWorkTimeToRemoveBreaksOnDaysWithoutTimeMinutesInfo;

        // The machines-in-sectors option gets only a caption. The round-up option after it follows
        // the pair rule.
        ASPxCheckBoxMachinesSelectedInSectorsMovements.Text = Resx.MachinesSelectedInSectorsMovements;
        ASPxCheckBoxroundExtraHoursUp.Text = Resx.RoundExtraHoursUp;
        ASPxCheckBoxroundExtraHoursUp.ToolTip = Resx.RoundExtraHoursUpInfo;

        // The holiday-as-normal-day, errors-only and day-off options each get a caption and an
        // Info tooltip. The day-off tooltip is assigned a second time further down.
        ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Text = Resx.HolidayAsNormalDayIfEmployeeHasSchedule;
        ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.ToolTip = Resx.HolidayAsNormalDayIfEmployeeHasScheduleInfo;
        ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.Text = Resx.OnlyShowToRolesOnlyIsDataDaysWithErrors;
        ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.ToolTip = Resx.OnlyShowToRolesOnlyIsDataDaysWithErrorsInfo;
        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Text = Resx.TimeBeforeOrAfterScheduleAsDayOff;
        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.ToolTip = Resx.TimeBeforeOrAfterScheduleAsDayOffInfo;

        // The calendar-day classification of extra hours follows the pair rule.
        ASPxCheckBoxClassifyExtraHoursByCalendarDay.Text = Resx.ClassifyExtraHoursByCalendarDay;
        ASPxCheckBoxClassifyExtraHoursByCalendarDay.ToolTip = Resx.ClassifyExtraHoursByCalendarDayInfo;

        // This assignment replaces the tooltip set for the same checkbox a few lines above.
        // Because it comes later, this fixed Portuguese sentence is what the checkbox shows in
        // every culture. Moving or removing either line changes which text appears.
        ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.ToolTip = "Com esta opção ativa, caso o funcionário não faça as marcações de pausa, é adicionada uma ausência injustificada nesse período";
        // These five checkboxes, from tolerance movements to exempt schedules, each take their
        // tooltip from the matching Info key.
        ASPxCheckBoxmovementsInToleranceCountToWork.Text = Resx.MovementsInToleranceCountToWork;
        ASPxCheckBoxmovementsInToleranceCountToWork.ToolTip = Resx.MovementsInToleranceCountToWorkInfo;
        ASPxCheckBoxShowExpectedHoursInAllReportDays.Text = Resx.ShowExpectedHoursInAllReportDays;
        ASPxCheckBoxShowExpectedHoursInAllReportDays.ToolTip = Resx.ShowExpectedHoursInAllReportDaysInfo;
        ASPxCheckBoxmovementsInBreakToleranceCountToWork.Text = Resx.MovementsInBreakToleranceCountToWork;
        ASPxCheckBoxmovementsInBreakToleranceCountToWork.ToolTip = Resx.MovementsInBreakToleranceCountToWorkInfo;
        ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Text = Resx.AllowSelectAllEmployeesInMobileMultipleMovements;
        ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.ToolTip = Resx.AllowSelectAllEmployeesInMobileMultipleMovementsInfo;
        ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Text = Resx.AddAbsencesAndExtraHoursInExemptSchedules;
        ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.ToolTip = Resx.AddAbsencesAndExtraHoursInExemptSchedulesInfo;

        // The label gets its colon, but the matching editor is given no tooltip here.
        ASPxLabelnumberOfMonthsToKeepInEticadataTasksIntegration.Text = Resx.NumberOfMonthsToKeepInEticadataTasksIntegration + ":";
        // The window for ignoring movements is in seconds, as its resource name shows, not in
        // minutes like most limits on this page.
        ASPxLabelignoreAllMovimentsBetweenSeconds.Text = Resx.IgnoreAllMovimentsBetweenSeconds + ":";
        ASPxSpinEditignoreAllMovimentsBetweenSeconds.ToolTip = Resx.IgnoreAllMovimentsBetweenSecondsInfo;
        // The two options on detailed mobile movements and on schedule time in tolerance get
        // captions only. The tolerance-removal option after them follows the pair rule.
        ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Text = Resx.ShowDetailedInformationInOutMobileMovements;
        ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Text = Resx.UseScheduleTimeIfMovementsInTolerancePeriod;
        ASPxCheckBoxremoveToleranceTimeFromExtraHours.Text = Resx.RemoveToleranceTimeFromExtraHours;
        ASPxCheckBoxremoveToleranceTimeFromExtraHours.ToolTip = Resx.RemoveToleranceTimeFromExtraHoursInfo;

        // Effective work rounding and task rounding each have an enable checkbox, an up checkbox
        // and a minute-value label. All of them are captioned without tooltips.
        ASPxCheckBoxroundEffectiveWork.Text = Resx.RoundingHoursOfWork;
        ASPxCheckBoxroundEffectiveWorkUp.Text = Resx.RoundingHoursOfWorkUp;
        // This caption is joined directly with ":" without a space, which matches the other
        // labels.
        ASPxLabelroundEffectiveWorkTime.Text = Resx.ValueToRoundEffectiveHoursOfWorkMinutes+ ":";

        ASPxCheckBoxroundTaskWork.Text = Resx.RoundingHoursOfTasks;
        ASPxCheckBoxroundTaskWorkUp.Text = Resx.RoundHoursOfTasksUp;
        ASPxLabelroundTaskWorkTime.Text = Resx.ValueToRoundHoursOfTaskMinutes + ":";

        // Sending warnings to all employees gets a caption only. The Active Directory login page
        // option follows the pair rule.
        ASPxCheckBoxallowToSendWarningsToAll.Text = Resx.AllowToSendNoticesToAllEmployees;
        ASPxCheckBoxshowActiveDirectoryLoginPage.Text = Resx.ShowActiveDirectoryLoginPage;

        ASPxCheckBoxshowActiveDirectoryLoginPage.ToolTip = Resx.ShowActiveDirectoryLoginPageInfo;
        // The proof of life date label takes a colon. Its editor is not given a tooltip here.
        ASPxLabeldateOfNextProofOfLife.Text = Resx.DateOfProofOfLife + ":";

        // Showing the RH number in reports follows the pair rule.
        ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Text = Resx.ShowRhNumberInsteadNumberOnReports;
        ASPxCheckBoxshowRhNumberInsteadNumberOnReports.ToolTip = Resx.ShowRhNumberInsteadNumberOnReportsInfo;

        // The two warning visibility options are captioned only.
        ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem.Text = Resx.EmployeesOnlyEditWarningsCreatedByThem;
        ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee.Text = Resx.OnlyAppearWarningsCreatedAndSentToEmployee;

        // The colon is not appended here, unlike the other field labels, so the text shows exactly
        // as the resource holds it.
        ASPxLabeldefaultDomainName.Text = Resx.DefaultDomainName;

        // The tolerance-time option follows the pair rule, like the other effective-hours
        // settings.
        ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.Text = Resx.ToleranceTimeDoesNotCountToEffectiveHours;
        ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.ToolTip = Resx.ToleranceTimeDoesNotCountToEffectiveHoursInfo;


        // The remaining general options, down to the material request checkbox, get captions only.
        ASPxCheckBoxShowBirthdayInformation.Text = Resx.PresentBirthdayInformationDateOfBirthAndAge;
        ASPxCheckBoxshowEmployeesDepartmentInAllReports.Text = Resx.PresentTheDepartmentOfEmployeesInAllReports;

        ASPxCheckBoxallowMultipleTasksSimultaneously.Text = Resx.AllowToMakeMovementsOfMultipleTasksSimultaneously;

        ASPxCheckBoxrequiredMaterialRequestOptions.Text = Resx.ItIsMandatoryForTheEmployeeToChooseTheTypeAndQuantityInTheRequisitionOfMaterial;

        /*HORAS PACOTE*/
        ASPxCheckBoxUsePackageHours.Text = Resx.UsePackageHours;
        // The banked hours block captions the same controls that updateFields enables or disables
        // from this checkbox's state. The checkbox itself is never disabled there.
        ASPxCheckBoxUsePackageHours.ToolTip = Resx.UsePackageHoursInfo;
        // The automatic approval and negative totals checkboxes are enabled together with the
        // other banked hours settings in updateFields.
        ASPxCheckBoxAutomaticallyApproved.Text = Resx.ApprovePackageHoursAutomatically;
        ASPxCheckBoxAutomaticallyApproved.ToolTip = Resx.ApprovePackageHoursAutomaticallyInfo;
        ASPxCheckBoxNegativeValues.Text = Resx.AllowNegativeTotalValues;
        ASPxCheckBoxNegativeValues.ToolTip = Resx.AllowNegativeTotalValuesInfo;
        // Positive days is a label paired with a dropdown edit, and the dropdown receives the Info
        // hint.
        ASPxLabelDaysToUsePackageHours.Text = Resx.DaysUsingPackageHoursPositive + ":";
        // The dropdown for positive days uses the generic designer name ASPxDropDownEdit1, while
        // its negative counterpart has a descriptive name. Both get the matching "Info" tooltip.
        ASPxDropDownEdit1.ToolTip = Resx.DaysUsingPackageHoursPositiveInfo;
        // updateFields toggles the positive-days dropdown with banked hours. The negative-days
        // dropdown captioned here is not among the controls it changes.
        ASPxLabelDaysToUsePackageHoursNegative.Text = Resx.DaysUsingPackageHoursNegative + ":";
        ASPxDropDownEditDaysToUsePackageHoursNegative.ToolTip = Resx.DaysUsingPackageHoursNegativeInfo;
        // The discount option for effective work below expected work is one of the settings that
        // updateFields switches on and off with banked hours.
        ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Text = Resx.DiscountPackageHoursIfEffectiveWorkLessExpected;
        ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.ToolTip = Resx.DiscountPackageHoursIfEffectiveWorkLessExpectedInfo;
        // The automatic deduction options, for absences and for delays, follow the pair rule.
        ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Text = Resx.AutomaticallyDeductPackageHoursInFaults;
        ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.ToolTip = Resx.AutomaticallyDeductPackageHoursInFaultsInfo;
        ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Text = Resx.AutomaticallyDeductPackageHoursInDelays;
        ASPxCheckBoxAutomaticallyUsePackageHoursDelays.ToolTip = Resx.AutomaticallyDeductPackageHoursInDelaysInfo;
        // The full-day absence discount option and the extra hours display option are both
        // captioned with Info tooltips.
        ASPxCheckBoxPermitDiscountFullDayOfAbsence.Text = Resx.AllowDiscountIfTheEmployeeLacksAFullDay;
        ASPxCheckBoxPermitDiscountFullDayOfAbsence.ToolTip = Resx.AllowDiscountIfTheEmployeeLacksAFullDayInfo;
        ASPxCheckBoxShowExtraHours.Text = Resx.ShowValueInExtraHours;
        ASPxCheckBoxShowExtraHours.ToolTip = Resx.ShowValueInExtraHoursInfo;
        // The full-day holiday work option follows the pair rule and is toggled together with
        // banked hours.
        ASPxCheckBoxHolidayFullDay.Text = Resx.WorkOnHolidaysFullDayWorkAccountForPackageHours;
        ASPxCheckBoxHolidayFullDay.ToolTip = Resx.WorkOnHolidaysFullDayWorkAccountForPackageHoursInfo;
        // updateFields enables the three Sunday checkboxes below only while this option is
        // checked. Their captions are set whether or not they are enabled.
        ASPxCheckBoxSundayDiferent.Text = Resx.PackageHoursWithDifferentValuesOnSunday;
        ASPxCheckBoxSundayDiferent.ToolTip = Resx.PackageHoursWithDifferentValuesOnSundayInfo;
        // Full day, half day and fixed value are kept mutually exclusive by their checked-changed
        // handlers. Here each one only gets its own caption and tooltip.
        ASPxCheckBoxSundayFullDay.Text = Resx.SundayWorkAccountFullWorkdayForPackageHours;
        ASPxCheckBoxSundayFullDay.ToolTip = Resx.SundayWorkAccountFullWorkdayForPackageHoursInfo;
        ASPxCheckBoxSundayHalfDay.Text = Resx.WorkOnSundaysHasHalfAWorkdayForPackageHours;
        ASPxCheckBoxSundayHalfDay.ToolTip = Resx.WorkOnSundaysHasHalfAWorkdayForPackageHoursInfo;
        ASPxCheckBoxSundayFixedValue.Text = Resx.SundayWorkAccountFixedAmountForPackageHours;
        ASPxCheckBoxSundayFixedValue.ToolTip = Resx.SundayWorkAccountFixedAmountForPackageHoursInfo;
        // The fixed Sunday amount is in minutes. updateFields enables its spin edit only while
        // banked hours, the Sunday option and the fixed value checkbox are all checked. The spin
        // edit gets no tooltip here.
        ASPxLabelSundayFixedValue.Text = Resx.FixedAmountToUseOnSundayMinutes + ":";
        // Hour-bank limits on this tab are entered in minutes, as the resource names say. For
        // example, a daily maximum of 2 hours is entered as 120.
        ASPxLabelHourPackageMinDayMinutes.Text = Resx.TimeMinToCountPerDayMinutes + ":";
        ASPxSpinEditHourPackageMinDayMinutes.ToolTip = Resx.TimeMinToCountPerDayMinutesInfo;
        ASPxLabelHourPackageMaxDayMinutes.Text = Resx.MaximumTimeToCountPerDayMinutes + ":";
        ASPxSpinEditHourPackageMaxDayMinutes.ToolTip = Resx.MaximumTimeToCountPerDayMinutesInfo;
        ASPxLabelHourPackageMaxMonthMinutes.Text = Resx.MaximumAmountPerMonthMinutes + ":";
        ASPxSpinEditHourPackageMaxMonthMinutes.ToolTip = Resx.MaximumAmountPerMonthMinutesInfo;
        // The next-month carry-over is in minutes, as its resource name shows. The quarter
        // carry-over key below gives no unit.
        ASPxLabelHourPackageMaxMonthPass.Text = Resx.MinutesThatGoToNextMonth + ":";
        ASPxSpinEditHourPackageMaxMonthPass.ToolTip = Resx.MinutesThatGoToNextMonthInfo;
        ASPxLabelHourPackageMaxQuarterPass.Text = Resx.HourPackageMaxQuarterPass + ":";
        ASPxSpinEditHourPackageMaxQuarterPass.ToolTip = Resx.HourPackageMaxQuarterPassInfo;
        // updateFields enables this checkbox only while banked hours are on. It enables the
        // rounding minutes combo and the direction checkboxes only while this checkbox is also
        // checked.
        ASPxCheckBoxUseRoundValues.Text = Resx.UseRoundedFigures;
        ASPxCheckBoxUseRoundValues.ToolTip = Resx.UseRoundedFiguresInfo;
        // The rounding block size is picked from a combo box, and its Info hint goes on the combo
        // rather than on the label.
        ASPxLabelRoundMinutes.Text = Resx.RoundingBlocksMinutes + ":";
        ASPxComboBoxRoundMinutes.ToolTip = Resx.RoundingBlocksMinutesInfo;
        // The round-down and round-up checkboxes both get captions. Any exclusivity between them
        // is not enforced by this method.
        ASPxCheckBoxRoundLower.Text = Resx.RoundDown;
        ASPxCheckBoxRoundLower.ToolTip = Resx.RoundDownInfo;
        // The third rounding option, the hour package round-up checkbox, which the rounding
        // handlers keep exclusive with these two, gets no caption or tooltip in this method.
        ASPxCheckBoxRoundHigher.Text = Resx.RoundUp;
        ASPxCheckBoxRoundHigher.ToolTip = Resx.RoundUpInfo;
        // The next four settings are alternative accumulation methods. A positive value in any one
        // of the spin edits zeroes the other three through their value-changed handlers and resets
        // the text box to 0:00.
        ASPxLabelHourPackageFirstToExtraHours.Text = Resx.HourPackageFirstToExtraHours + ":";
        ASPxSpinEditHourPackageFirstToExtraHours.ToolTip = Resx.HourPackageFirstToExtraHoursInfo;
        ASPxLabelHourPackageFirstToPackageHours.Text = Resx.HourPackageFirstToPackageHours + ":";
        ASPxSpinEditHourPackageFirstToPackageHours.ToolTip = Resx.HourPackageFirstToPackageHoursInfo;
        ASPxLabelHoursPackagePercent.Text = Resx.HoursPackagePercent + ":";
        ASPxSpinEditHoursPackagePercent.ToolTip = Resx.HoursPackagePercentInfo;
        // The user types an h:mm duration in this text box. For example, 1:30 is parsed as 90
        // minutes and clears the four spin edits, while a bare 90 is read as 0 and leaves them
        // untouched.
        ASPxLabelHourPackageExtraHoursForOnePackageHour.Text = Resx.HourPackageExtraHoursForOnePackageHour + ":";
        ASPxTextBoxHourPackageExtraHoursForOnePackageHour.ToolTip = Resx.HourPackageExtraHoursForOnePackageHourInfo;
        // The night work exclusion option follows the pair rule and is toggled together with
        // banked hours.
        ASPxCheckBoxHourPackageNotCountNightWork.Text = Resx.HourPackageNotCountNightWork;
        ASPxCheckBoxHourPackageNotCountNightWork.ToolTip = Resx.HourPackageNotCountNightWorkInfo;
        // The colon is not appended to this caption, unlike the neighbouring labels.
        ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = Resx.NumberOfMinutesToAccumulateForEachOvertime;
        ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToolTip = Resx.NumberOfMinutesToAccumulateForEachOvertimeInfo;
        // The label for the days on which the accumulation minutes apply gets a colon. No editor
        // tooltip is set for it here.
        ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Resx.DaysWhereTheParameterNumberOfMinutesToAccumulateForEachOvertimeIsUsed + ":";
        // The unrounded overtime option follows the pair rule and is among the controls that
        // updateFields switches with banked hours.
        ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Text = Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPool;
        ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.ToolTip = Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPoolInfo;
        // The negative-limit labels get captions only; their editors are given no tooltip here.
        ASPxLabelHourPackageMaxDayMinutesNegative.Text = Resx.MaximumTimeToCountPerDayMinutesNegative + ":";
        ASPxLabelHourPackageMaxMonthMinutesNegative.Text = Resx.MaximumAmountPerMonthMinutesNegative + ":";

        // The percentage labels end in " (%):", which marks the value as a percentage. For
        // example, the caption reads "<text> (%):", and a value of 50 means half.
        ASPxLabelHourPackageFirstHourPercentage.Text = Resx.PercentageOfFirstHour + " (%):";
        // There are six percentage labels: first, second and third hour, then Saturday, Sunday and
        // holiday. Their spin edits, which updateFields toggles with banked hours, get no tooltip
        // here.
        ASPxLabelHourPackageSecondHourPercentage.Text = Resx.PercentageOfSecondHour + " (%):";
        ASPxLabelHourPackageThirdHourPercentage.Text = Resx.PercentageOfThirdHour + " (%):";
        ASPxLabelHourPackageSaturdayPercentage.Text = Resx.PercentageOfHoursWorkedOnSaturdays + " (%):";
        ASPxLabelHourPackageSundayPercentage.Text = Resx.PercentageOfHoursWorkedOnSundays + " (%):";
        ASPxLabelHourPackageHolidayPercentage.Text = Resx.PercentageOfHoursWorkedOnHolidays + " (%):";

        // The employee justification checkbox gets a caption only, although updateFields toggles
        // it together with the other banked hours settings.
        ASPxCheckBoxHourPackageNeedEmployeeJustification.Text = Resx.JustificationByTheEmployeeBeforeGoingToApproval;

        // These two holiday fixed-value captions are used without an appended colon, while their
        // editors do receive "Info" tooltips.
        ASPxLabelHourPackageHolidayFixedValue.Text = Resx.hourPackageHolidayFixedValue;
        ASPxSpinEditHourPackageHolidayFixedValue.ToolTip = Resx.hourPackageHolidayFixedValueInfo;
        // The minimum time for the holiday fixed value is paired with the value above.
        // updateFields enables both spin edits together whenever banked hours are on.
        ASPxLabelHourPackageHolidayMinTimeToUseFixedValue.Text = Resx.hourPackageHolidayMinTimeToUseFixedValue;
        ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.ToolTip = Resx.hourPackageHolidayMinTimeToUseFixedValueInfo;
    }
}
