using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Data;

public partial class Configuration : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxPageControl ASPxPageControl1;
    protected ContentControl ContentControl1;
    protected ASPxLabel ASPxLabelCompanyName;
    protected ASPxTextBox ASPxTextBoxCompanyName;
    protected ASPxLabel ASPxLabelNIF;
    protected ASPxTextBox ASPxTextBoxNIF;
    protected ASPxLabel ASPxLabelCountry;
    protected ASPxTextBox ASPxTextBoxCountry;
    protected ASPxLabel ASPxLabelAddress;
    protected ASPxTextBox ASPxTextBoxAddress;
    protected ASPxLabel ASPxLabelPostalCode;
    protected ASPxTextBox ASPxTextBoxPostalCode;
    protected ASPxLabel ASPxLabelCity;
    protected ASPxTextBox ASPxTextBoxCity;
    protected ASPxLabel ASPxLabelEmail;
    protected ASPxTextBox ASPxTextBoxEmail;
    protected ASPxLabel ASPxLabelPhone;
    protected ASPxTextBox ASPxTextBoxPhone;
    protected ASPxLabel ASPxLabelFax;
    protected ASPxTextBox ASPxTextBoxFax;
    protected ASPxLabel ASPxLabelLogo;
    protected ASPxImage ASPxImagePhoto;
    protected ASPxUploadControl UploadControl;
    protected ContentControl ContentControl5;
    protected ASPxSplitter SplitterDataAnalysis;
    protected SplitterContentControl SplitterContentControl3;
    protected System.Web.UI.WebControls.Label LabelAnalysis;
    protected ASPxCheckBox ASPxCheckBoxAutomaticRecalc;
    protected ASPxCheckBox ASPxCheckBoxAutoAnaliseMovs;
    protected ASPxCheckBox ASPxCheckBoxAutomaticOutOnDayEnd;
    protected ASPxCheckBox ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday;
    protected ASPxCheckBox ASPxCheckBoxMovsOnInit;
    protected ASPxLabel ASPxLabelTimeToCheckOnStart;
    protected ASPxSpinEdit ASPxSpinEditTimeToCheckOnStart;
    protected ASPxCheckBox ASPxCheckBoxIgnoreSecondsOfMovements;
    protected ASPxLabel ASPxLabelTimeBetweenMovs;
    protected ASPxSpinEdit ASPxSpinEditTimeBetweenMovs;
    protected ASPxLabel ASPxLabelHoursToGetNextDayMovements;
    protected ASPxSpinEdit ASPxSpinEditHoursToGetNextDayMovements;
    protected ASPxLabel ASPxLabelminimumWokTimeToCountMeal;
    protected ASPxSpinEdit ASPxSpinEditminimumWokTimeToCountMeal;
    protected ASPxLabel ASPxLabelminimumWokTimeOnDayOffToCountMeal;
    protected ASPxSpinEdit ASPxSpinEditminimumWokTimeOnDayOffToCountMeal;
    protected System.Web.UI.WebControls.Label LabelDataAnalysis;
    protected SplitterContentControl SplitterContentControl1;
    protected ASPxCheckBox ASPxCheckBoxroundEffectiveWork;
    protected ASPxCheckBox ASPxCheckBoxroundEffectiveWorkUp;
    protected ASPxLabel ASPxLabelroundEffectiveWorkTime;
    protected ASPxSpinEdit ASPxSpinEditroundEffectiveWorkTime;
    protected ASPxLabel ASPxLabelignoreAllMovimentsBetweenSeconds;
    protected ASPxSpinEdit ASPxSpinEditignoreAllMovimentsBetweenSeconds;
    protected ASPxCheckBox ASPxCheckBoxAccessTimeMovimentWithWorkCode;
    protected ASPxCheckBox ASPxCheckBoxMovimentsAssiduity;
    protected ASPxCheckBox ASPxCheckBoxhoursOnSaturdayCountDouble;
    protected ASPxCheckBox ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours;
    protected ASPxLabel ASPxLabelTimeBetweenAccessMovs;
    protected ASPxSpinEdit ASPxSpinEditTimeBetweenAccessMovs;
    protected System.Web.UI.WebControls.Label LabelTasks;
    protected ASPxLabel ASPxLabelTimeIgnoreTaskMovs;
    protected ASPxSpinEdit ASPxSpinEditTimeIgnoreTaskMovs;
    protected ASPxCheckBox ASPxCheckBoxAutomaticStartAssiduity;
    protected ASPxCheckBox ASPxCheckBoxAutomaticCloseTask;
    protected ASPxCheckBox ASPxCheckBoxMachinesSelectedInSectorsMovements;
    protected ASPxCheckBox ASPxCheckBoxallowMultipleTasksSimultaneously;
    protected ASPxCheckBox ASPxCheckBoxroundTaskWork;
    protected ASPxCheckBox ASPxCheckBoxroundTaskWorkUp;
    protected ASPxLabel ASPxLabelroundTaskWorkTime;
    protected ASPxSpinEdit ASPxSpinEditroundTaskWorkTime;
    protected ContentControl ContentControl6;
    protected ASPxSplitter ASPxSplitter1;
    protected SplitterContentControl SplitterContentControl2;
    protected ASPxCheckBox ASPxCheckBoxExtraHoursDiscountTolerancePeriod;
    protected ASPxCheckBox ASPxCheckBoxremoveToleranceTimeFromExtraHours;
    protected ASPxCheckBox ASPxCheckBoxFullEffectiveHours;
    protected ASPxCheckBox ASPxCheckBoxmovementsInToleranceCountToWork;
    protected ASPxCheckBox ASPxCheckBoxmovementsInBreakToleranceCountToWork;
    protected ASPxCheckBox ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod;
    protected ASPxCheckBox ASPxCheckBoxIgnoreExtraHours;
    protected ASPxCheckBox ASPxCheckBoxHiddeExtraHours;
    protected ASPxCheckBox ASPxCheckBoxIgnoreHolidays;
    protected ASPxCheckBox ASPxCheckBoxExtraTime3030;
    protected ASPxCheckBox ASPxCheckBoxroundExtraHoursUp;
    protected ASPxCheckBox ASPxCheckBoxRoundParamExtraHours;
    protected ASPxCheckBox ASPxCheckBoxRoundExtraHoursPeriod;
    protected ASPxCheckBox ASPxCheckBoxRoundExtraHoursPeriodUp;
    protected ASPxLabel ASPxLabelMinTimeForExtraHours;
    protected ASPxSpinEdit ASPxSpinEditMinTimeForExtraHours;
    protected ASPxLabel ASPxLabelValueToDiscountFromExtraHours;
    protected ASPxSpinEdit ASPxSpinEditValueToDiscountFromExtraHours;
    protected ASPxLabel ASPxLabelToleranceNightWork;
    protected ASPxSpinEdit ASPxSpinEditToleranceNightWork;
    protected ASPxLabel ASPxLabelStartNightExtraHours;
    protected ASPxTimeEdit ASPxTimeEditStartNightExtraHours;
    protected ASPxLabel ASPxLabelEndNightExtraHours;
    protected ASPxTimeEdit ASPxTimeEditEndNightExtraHours;
    protected ASPxLabel ASPxLabelMinExtraHoursWorkDays;
    protected ASPxSpinEdit ASPxSpinEditMinExtraHoursWorkDays;
    protected ASPxLabel ASPxLabelMaxExtraHoursWorkDays;
    protected ASPxSpinEdit ASPxSpinEditMaxExtraHoursWorkDays;
    protected ASPxLabel ASPxLabelMaxExtraHoursNotWorkDays;
    protected ASPxSpinEdit ASPxSpinEditMaxExtraHoursNotWorkDays;
    protected ASPxLabel ASPxLabelMaxExtraHoursWeek;
    protected ASPxSpinEdit ASPxSpinEditMaxExtraHoursWeek;
    protected ASPxLabel ASPxLabelMaxExtraHoursMonth;
    protected ASPxSpinEdit ASPxSpinEditMaxExtraHoursMonth;
    protected ASPxLabel ASPxLabelMaxExtraHoursYear;
    protected ASPxSpinEdit ASPxSpinEditMaxExtraHoursYear;
    protected ASPxCheckBox ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule;
    protected ASPxLabel ASPxLabelTimeToRemoveOnDayWithoutSchedule;
    protected ASPxSpinEdit ASPxSpinEditTimeToRemoveOnDayWithoutSchedule;
    protected ASPxLabel ASPxLabelMinWorkTimeOnDayWithoutScheduleToRemoveTime;
    protected ASPxSpinEdit ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime;
    protected ASPxCheckBox ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule;
    protected System.Web.UI.WebControls.Label Label1;
    protected SplitterContentControl SplitterContentControl4;
    protected ASPxCheckBox ASPxCheckBoxExtraHoursOnSaturdayGoesNormal;
    protected ASPxCheckBox ASPxCheckBoxExtraHoursOnSundayGoesNormal;
    protected ASPxCheckBox ASPxCheckBoxExtraHoursOnHolidaysGoesNormal;
    protected ASPxCheckBox ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours;
    protected ASPxCheckBox ASPxCheckBoxWorkHoursOnlyInScheduleTime;
    protected ASPxCheckBox ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff;
    protected ASPxCheckBox ASPxCheckBoxClassifyExtraHoursByCalendarDay;
    protected ASPxCheckBox ASPxCheckBoxExtraHoursSundayFullTime;
    protected ASPxCheckBox ASPxCheckBoxDiscountOneHourDinnerAfter20h;
    protected ASPxCheckBox ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts;
    protected ASPxLabel ASPxLabelDoNotCountExtraHoursBefore;
    protected ASPxTimeEdit ASPxTimeEditDoNotCountExtraHoursBefore;
    protected ASPxLabel ASPxLabelfirstDayOfProcessingExtraHoursUntilAndAfterLimit;
    protected ASPxSpinEdit ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit;
    protected ContentControl ContentControlPackageHours;
    protected ASPxSplitter ASPxSplitter4;
    protected SplitterContentControl SplitterContentControl9;
    protected ASPxCheckBox ASPxCheckBoxUsePackageHours;
    protected ASPxCheckBox ASPxCheckBoxAutomaticallyApproved;
    protected ASPxCheckBox ASPxCheckBoxNegativeValues;
    protected ASPxCheckBox ASPxCheckBoxShowExtraHours;
    protected ASPxLabel ASPxLabelDaysToUsePackageHours;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabelDaysToUsePackageHoursNegative;
    protected ASPxDropDownEdit ASPxDropDownEditDaysToUsePackageHoursNegative;
    protected ASPxCheckBox ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
    protected ASPxCheckBox ASPxCheckBoxAutomaticallyUsePackageHoursAbsences;
    protected ASPxCheckBox ASPxCheckBoxAutomaticallyUsePackageHoursDelays;
    protected ASPxCheckBox ASPxCheckBoxPermitDiscountFullDayOfAbsence;
    protected ASPxCheckBox ASPxCheckBoxHourPackageNeedEmployeeJustification;
    protected ASPxCheckBox ASPxCheckBoxHourPackageNotCountNightWork;
    protected ASPxLabel ASPxLabelHourPackageMinDayMinutes;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMinDayMinutes;
    protected ASPxLabel ASPxLabelHourPackageMaxDayMinutes;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMaxDayMinutes;
    protected ASPxLabel ASPxLabelHourPackageMaxDayMinutesNegative;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMaxDayMinutesNegative;
    protected ASPxLabel ASPxLabelHourPackageMaxMonthMinutes;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMaxMonthMinutes;
    protected ASPxLabel ASPxLabelHourPackageMaxMonthMinutesNegative;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMaxMonthMinutesNegative;
    protected ASPxLabel ASPxLabelHourPackageMaxMonthPass;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMaxMonthPass;
    protected ASPxLabel ASPxLabelHourPackageMaxQuarterPass;
    protected ASPxSpinEdit ASPxSpinEditHourPackageMaxQuarterPass;
    protected ASPxLabel ASPxLabelHourPackageMaxYearMinutes;
    protected ASPxTextBox ASPxTextBoxHourPackageMaxYearMinutes;
    protected ASPxLabel ASPxLabelHourPackageMaxYearMinutesNegative;
    protected ASPxTextBox ASPxTextBoxHourPackageMaxYearMinutesNegative;
    protected ASPxLabel ASPxLabelHourPackageYearTransitionMinutes;
    protected ASPxTextBox ASPxTextBoxHourPackageYearTransitionMinutes;
    protected ASPxCheckBox ASPxCheckBoxUseRoundValues;
    protected ASPxCheckBox ASPxCheckBoxRoundLower;
    protected ASPxCheckBox ASPxCheckBoxRoundHigher;
    protected ASPxCheckBox ASPxCheckBoxhourPackageRoundUp;
    protected ASPxLabel ASPxLabelRoundMinutes;
    protected ASPxComboBox ASPxComboBoxRoundMinutes;
    protected System.Web.UI.WebControls.Label Label5;
    protected SplitterContentControl SplitterContentControl10;
    protected ASPxCheckBox ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts;
    protected ASPxCheckBox ASPxCheckBoxHourPackageAutoDisapproveExtraHoursOnApprove;
    protected ASPxLabel ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours;
    protected ASPxSpinEdit ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours;
    protected ASPxLabel ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
    protected ASPxDropDownEdit ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
    protected ASPxCheckBox ASPxCheckBoxSundayDiferent;
    protected ASPxCheckBox ASPxCheckBoxSundayFullDay;
    protected ASPxCheckBox ASPxCheckBoxSundayHalfDay;
    protected ASPxCheckBox ASPxCheckBoxSundayFixedValue;
    protected ASPxLabel ASPxLabelSundayFixedValue;
    protected ASPxSpinEdit ASPxSpinEditSundayFixedValue;
    protected ASPxCheckBox ASPxCheckBoxHolidayFullDay;
    protected ASPxLabel ASPxLabelHourPackageHolidayFixedValue;
    protected ASPxSpinEdit ASPxSpinEditHourPackageHolidayFixedValue;
    protected ASPxLabel ASPxLabelHourPackageHolidayMinTimeToUseFixedValue;
    protected ASPxSpinEdit ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue;
    protected ASPxLabel ASPxLabelHourPackageFirstToExtraHours;
    protected ASPxSpinEdit ASPxSpinEditHourPackageFirstToExtraHours;
    protected ASPxLabel ASPxLabelHourPackageFirstToPackageHours;
    protected ASPxSpinEdit ASPxSpinEditHourPackageFirstToPackageHours;
    protected ASPxLabel ASPxLabelHoursPackagePercent;
    protected ASPxSpinEdit ASPxSpinEditHoursPackagePercent;
    protected ASPxLabel ASPxLabelHourPackageExtraHoursForOnePackageHour;
    protected ASPxTextBox ASPxTextBoxHourPackageExtraHoursForOnePackageHour;
    protected ASPxLabel ASPxLabelHourPackageFirstHourPercentage;
    protected ASPxSpinEdit ASPxSpinEditHourPackageFirstHourPercentage;
    protected ASPxLabel ASPxLabelHourPackageSecondHourPercentage;
    protected ASPxSpinEdit ASPxSpinEditHourPackageSecondHourPercentage;
    protected ASPxLabel ASPxLabelHourPackageThirdHourPercentage;
    protected ASPxSpinEdit ASPxSpinEditHourPackageThirdHourPercentage;
    protected ASPxLabel ASPxLabelHourPackageSaturdayPercentage;
    protected ASPxSpinEdit ASPxSpinEditHourPackageSaturdayPercentage;
    protected ASPxLabel ASPxLabelHourPackageSundayPercentage;
    protected ASPxSpinEdit ASPxSpinEditHourPackageSundayPercentage;
    protected ASPxLabel ASPxLabelHourPackageHolidayPercentage;
    protected ASPxSpinEdit ASPxSpinEditHourPackageHolidayPercentage;
    protected System.Web.UI.WebControls.Label LabelAbsences;
    protected ASPxGridView ASPxGridViewReasons;
    protected GridViewCommandColumnCustomButton deleteReasonButton;
    protected ASPxButton ASPxButtonReasonsDelete;
    protected ContentControl ContentControl7;
    protected ASPxSplitter ASPxSplitter2;
    protected SplitterContentControl SplitterContentControl5;
    protected ASPxCheckBox ASPxCheckBoxAbsenceInNotFullWork;
    protected ASPxLabel ASPxLabelToleranceAddAbsence;
    protected ASPxSpinEdit ASPxSpinEditToleranceAddAbsence;
    protected ASPxCheckBox ASPxCheckBoxDiscountAbsencesFromExpectedHours;
    protected ASPxCheckBox ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit;
    protected ASPxCheckBox ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks;
    protected ASPxCheckBox ASPxCheckBoxFaultInCaseOfMissingFixedSchedule;
    protected ASPxCheckBox ASPxCheckBoxToleranceCountToLateEntry;
    protected ASPxCheckBox ASPxCheckBoxtoleranceCountToEarlyExit;
    protected ASPxCheckBox ASPxCheckBoxBreakCountToLateTime;
    protected ASPxCheckBox ASPxCheckBoxaddAbsenceIfNoBreakMovements;
    protected ASPxCheckBox ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration;
    protected ASPxCheckBox ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules;
    protected ASPxLabel ASPxLabelMaxLate;
    protected ASPxSpinEdit ASPxSpinEditMaxLate;
    protected ASPxLabel ASPxLabelnumberDaysToJustifyAbsences;
    protected ASPxSpinEdit ASPxSpinEditnumberDaysToJustifyAbsences;
    protected System.Web.UI.WebControls.Label Label2;
    protected SplitterContentControl SplitterContentControl6;
    protected ASPxCheckBox ASPxCheckBoxAbsenceInNotApprove;
    protected ASPxCheckBox ASPxCheckBoxAddMonthlyAbsence;
    protected ASPxCheckBox ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion;
    protected ASPxCheckBox ASPxCheckBoxShowLateEvenWithAbsences;
    protected ASPxCheckBox ASPxCheckBoxAlwaysDiscountLateTime;
    protected ContentControl ContentControlVacations;
    protected ASPxLabel ASPxLabelNumberDays;
    protected ASPxSpinEdit ASPxSpinEditNumberDays;
    protected ASPxLabel ASPxLabelVacationsMinConsecutiveDays;
    protected ASPxSpinEdit ASPxSpinEditVacationsMinConsecutiveDays;
    protected ASPxLabel ASPxLabelNumFuncMax;
    protected ASPxSpinEdit ASPxSpinEditNumFuncMax;
    protected ASPxCheckBox ASPxCheckBoxMarkVacations;
    protected ASPxCheckBox ASPxCheckBoxDeleteDay;
    protected ASPxCheckBox ASPxCheckBoxAllowEmployeesMark;
    protected ASPxCheckBox ASPxCheckBoxDontAllowCancelApprovedVacations;
    protected ASPxLabel ASPxLabelBreakStart;
    protected ASPxTextBox ASPxTextBoxBreakStart;
    protected ASPxCheckBox ASPxCheckBoxAlertsWhenMovements;
    protected ASPxLabel ASPxLabelColorVacations;
    protected ASPxComboBox ASPxComboBoxColorVacations;
    protected ASPxLabel ASPxLabelTextColorVacations;
    protected ASPxComboBox ASPxComboBoxTextColorVacations;
    protected ASPxCheckBox ASPxCheckBoxDifferentColorsWhenMovements;
    protected ASPxLabel ASPxLabelBackColorVacationsWhenMovements;
    protected ASPxComboBox ASPxComboBoxColorVacationsWhenMovements;
    protected ASPxLabel ASPxLabelTextColorVacationsWhenMovements;
    protected ASPxComboBox ASPxComboBoxTextColorVacationsWhenMovements;
    protected ASPxCheckBox ASPxCheckBoxOptionHalfDay;
    protected ASPxCheckBox ASPxCheckBoxDismarkVacations;
    protected ASPxCheckBox ASPxCheckBoxdefaultShowPopupsVacations;
    protected System.Web.UI.WebControls.Label Label4;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected ASPxButton ASPxButtonDeleteVacations;
    protected System.Web.UI.WebControls.Label LabelVacationsEnhancementRule;
    protected ASPxGridView ASPxGridViewVacationsnhancementRule;
    protected GridViewCommandColumnCustomButton deleteVacationsnhancementRule;
    protected ASPxButton ASPxButtonVacationsnhancementRule;
    protected ContentControl ContentControl4;
    protected ASPxLabel ASPxLabelSendServerEmails;
    protected ASPxTextBox ASPxTextBoxSendServerEmails;
    protected ASPxLabel ASPxLabelPortSend;
    protected ASPxSpinEdit ASPxSpinEditPortSend;
    protected ASPxCheckBox ASPxCheckBoxUseSmtp;
    protected ASPxCheckBox ASPxCheckBoxSendEmailsHtml;
    protected ASPxCheckBox ASPxCheckBoxSslSend;
    protected ASPxLabel ASPxLabelTimeSend;
    protected ASPxSpinEdit ASPxSpinEditTimeSend;
    protected ASPxCheckBox ASPxCheckBoxSendCredentials;
    protected ASPxLabel ASPxLabelLoginSend;
    protected ASPxTextBox ASPxTextBoxLoginSend;
    protected ASPxLabel ASPxLabelPassword;
    protected ASPxTextBox ASPxTextBoxPassword;
    protected ASPxLabel ASPxLabelEmailSend;
    protected ASPxTextBox ASPxTextBoxEmailSend;
    protected ASPxLabel ASPxLabelNameSend;
    protected ASPxTextBox ASPxTextBoxNameSend;
    protected System.Web.UI.WebControls.Label Label6;
    protected ASPxLabel ASPxLabelEmailTest;
    protected ASPxTextBox ASPxTextBoxEmailTest;
    protected ASPxButton ASPxButtonTestSendEmail;
    protected ContentControl ContentControlMobile;
    protected ASPxCheckBox ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted;
    protected ASPxCheckBox ASPxCheckBoxUseLocalTime;
    protected ASPxCheckBox ASPxCheckBoxshowDetailedInformationInOutMobileMovements;
    protected ASPxCheckBox ASPxCheckBoxIgnoreCoordinates;
    protected ASPxCheckBox ASPxCheckBoxAllowTaskMode;
    protected ASPxCheckBox ASPxCheckBoxallowCanteenMode;
    protected ASPxCheckBox ASPxCheckBoxAllowMultiSelect;
    protected ASPxCheckBox ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements;
    protected ASPxCheckBox ASPxCheckBoxrequiredObservationOnMobile;
    protected ASPxCheckBox ASPxCheckBoxautomaticMovements;
    protected ASPxCheckBox ASPxCheckBoxAutomaticTaskMovements;
    protected ASPxCheckBox ASPxCheckBoxautomaticMovementsInBackGround;
    protected ASPxLabel ASPxLabelminimumDistanceCheckAutomaticMovements;
    protected ASPxSpinEdit ASPxSpinEditminimumDistanceCheckAutomaticMovements;
    protected ASPxLabel ASPxLabelminimumTimeCheckAutomaticMovements;
    protected ASPxSpinEdit ASPxSpinEditminimumTimeCheckAutomaticMovements;
    protected ContentControl ContentControl8;
    protected ASPxSplitter ASPxSplitter3;
    protected SplitterContentControl SplitterContentControl7;
    protected ASPxCheckBox ASPxCheckBoxApprovalByLevels;
    protected ASPxCheckBox ASPxCheckBoxApprovalLevelUp;
    protected ASPxLabel ASPxLabelNumberDaysToLevelUpApproval;
    protected ASPxSpinEdit ASPxSpinEditNumberDaysToLevelUpApproval;
    protected ASPxCheckBox ASPxCheckBoxRequiredNumberOfApprovals;
    protected ASPxLabel ASPxLabelNumberRequiredApprovals;
    protected ASPxSpinEdit ASPxSpinEditNumberRequiredApprovals;
    protected ASPxCheckBox ASPxCheckBoxApprovalVacationsRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalByLevelsVacations;
    protected ASPxCheckBox ASPxCheckBoxApprovalOlderVacationsRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalAbsencesRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalByLevelsAbsences;
    protected ASPxCheckBox ASPxCheckBoxApprovalMovimentsRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalByLevelsMoviments;
    protected ASPxCheckBox ASPxCheckBoxApprovalExtraHoursRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalByLevelsExtraHours;
    protected System.Web.UI.WebControls.Label Label3;
    protected SplitterContentControl SplitterContentControl8;
    protected ASPxCheckBox ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule;
    protected ASPxCheckBox ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule;
    protected ASPxCheckBox ASPxCheckBoxNeedApprovedBySuperior;
    protected ASPxCheckBox ASPxCheckBoxAutomaticApproveSystemFaults;
    protected ASPxCheckBox ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval;
    protected ASPxCheckBox ASPxCheckBoxneedMobileTaskManagementMovementsApproval;
    protected ASPxLabel ASPxLabelautomaticallyApproveTaskManagementMovementsAfterXDays;
    protected ASPxSpinEdit ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays;
    protected ASPxCheckBox ASPxCheckBoxApprovalNewEmployeesRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalEditEmployeesRequired;
    protected ASPxCheckBox ASPxCheckBoxApprovalDeleteEmployeesRequired;
    protected ContentControl ContentControl2;
    protected ASPxCheckBox ASPxCheckBoxSendToCloud;
    protected ASPxCheckBox ASPxCheckBoxAllDaysInReports;
    protected ASPxCheckBox ASPxCheckBoxShowExpectedHoursInAllReportDays;
    protected ASPxLabel ASPxLabelDescription;
    protected ASPxTextBox ASPxTextBoxDescription;
    protected ASPxCheckBox ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors;
    protected ASPxLabel ASPxLabelGmtTime;
    protected ASPxComboBox ASPxComboBoxGmtTime;
    protected ASPxLabel ASPxLabelDefaultSchedule;
    protected ASPxComboBox ASPxComboBoxDefaultSchedule;
    protected ASPxCheckBox ASPxCheckBoxLoginAD;
    protected ASPxCheckBox ASPxCheckBoxshowActiveDirectoryLoginPage;
    protected ASPxLabel ASPxLabeldefaultDomainName;
    protected ASPxTextBox ASPxTextBoxdefaultDomainName;
    protected ASPxCheckBox ASPxCheckBoxShowAbsencesColor;
    protected ASPxCheckBox ASPxCheckBoxshowBlankSpacesInOddMovements;
    protected ASPxLabel ASPxLabelBackColor;
    protected ASPxComboBox ASPxComboBoxColor;
    protected ASPxLabel ASPxLabelTextColor;
    protected ASPxComboBox ASPxComboBoxTextColor;
    protected ASPxLabel ASPxLabelCorFeriados;
    protected ASPxComboBox ASPxComboBoxCorFeriados;
    protected ASPxLabel ASPxLabelTextoFeriados;
    protected ASPxComboBox ASPxComboBoxTextoFeriados;
    protected ASPxLabel ASPxLabelExceptionsBackColor;
    protected ASPxComboBox ASPxComboBoxExceptionsBackColor;
    protected ASPxLabel ASPxLabelExceptionsTextColor;
    protected ASPxComboBox ASPxComboBoxExceptionsTextColor;
    protected ASPxLabel ASPxLabelApprovalsBackColor;
    protected ASPxComboBox ASPxComboBoxApprovalsBackColor;
    protected ASPxLabel ASPxLabelApprovalsTextColor;
    protected ASPxComboBox ASPxComboBoxApprovalsTextColor;
    protected ASPxLabel ASPxLabelFirstDay;
    protected ASPxSpinEdit ASPxSpinEditFirstDay;
    protected ASPxLabel ASPxLabelNumberDaysToPass;
    protected ASPxSpinEdit ASPxSpinEditNumberDaysToPass;
    protected ASPxCheckBox ASPxCheckBoxMovimentApplication;
    protected ASPxLabel ASPxLabelDaysMov;
    protected ASPxSpinEdit ASPxSpinEditDaysMov;
    protected ASPxCheckBox ASPxCheckBoxNeedTwoFactors;
    protected ASPxLabel ASPxLabelMaxMinutes;
    protected ASPxSpinEdit ASPxSpinEditMaxMinutes;
    protected ASPxCheckBox ASPxCheckBoxCodeAuth;
    protected ASPxCheckBox ASPxCheckBoxCodeAuthSms;
    protected ASPxLabel ASPxLabelcustomReportHeaderText;
    protected ASPxMemo ASPxMemocustomReportHeaderText;
    protected ASPxCheckBox ASPxCheckBoxrequiredMaterialRequestOptions;
    protected ASPxCheckBox ASPxCheckBoxshowEmployeesDepartmentInAllReports;
    protected ASPxCheckBox ASPxCheckBoxshowRhNumberInsteadNumberOnReports;
    protected ASPxCheckBox ASPxCheckBoxValidateEmployeeEnable;
    protected ASPxCheckBox ASPxCheckBoxValidateEmployeeIdentityTicketDate;
    protected ASPxCheckBox ASPxCheckBoxValidateEmployeeAptitudeExams;
    protected ASPxCheckBox ASPxCheckBoxValidateEmployeeA1;
    protected ASPxLabel ASPxLabelnumberOfMonthsToKeepInEticadataTasksIntegration;
    protected ASPxSpinEdit ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration;
    protected ASPxLabel ASPxLabeldateOfNextProofOfLife;
    protected ASPxDateEdit ASPxDateEditdateOfNextProofOfLife;
    protected ContentControl ContentControl3;
    protected ASPxLabel ASPxLabelRegular;
    protected ASPxTextBox ASPxTextBoxRegular;
    protected ASPxCheckBox ASPxCheckBoxPortalDemo;
    protected ASPxCheckBox ASPxCheckBoxExtraHoursAssiduity;
    protected ASPxCheckBox ASPxCheckBoxallowToSendWarningsToAll;
    protected ASPxCheckBox ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem;
    protected ASPxCheckBox ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee;
    protected ASPxCheckBox ASPxCheckBoxshowEmployeeNameOnWarningsOfDashboard;
    protected ASPxCheckBox ASPxCheckBoxBirthdayDash;
    protected ASPxCheckBox ASPxCheckBoxThreeBirthday;
    protected ASPxCheckBox ASPxCheckBoxShowBirthdayInformation;
    protected ASPxCheckBox ASPxCheckBoxNoEditNone;
    protected ASPxCheckBox ASPxCheckBoxShowBallon;
    protected ASPxCheckBox ASPxCheckBoxDataNasc;
    protected ASPxCheckBox ASPxCheckDataGenre;
    protected ASPxCheckBox ASPxCheckBoxDataCivil;
    protected ASPxCheckBox ASPxCheckBoxDataIdentification;
    protected ASPxCheckBox ASPxCheckBoxDataDataIdentification;
    protected ASPxCheckBox ASPxCheckBoxCityIdentification;
    protected ASPxCheckBox ASPxCheckBoxNif;
    protected ASPxCheckBox ASPxCheckBoxSecurity;
    protected ASPxCheckBox ASPxCheckBoxPassport;
    protected ASPxCheckBox ASPxCheckBoxNumDependentes;
    protected ASPxCheckBox ASPxCheckBoxNumChilds;
    protected ASPxCheckBox ASPxCheckBoxNationality;
    protected ASPxCheckBox ASPxCheckBoxHabilitations;
    protected ASPxCheckBox ASPxCheckBoxNib;
    protected ASPxCheckBox ASPxCheckBoxAddress;
    protected ASPxCheckBox ASPxCheckBoxPostalCode;
    protected ASPxCheckBox ASPxCheckBoxCity;
    protected ASPxCheckBox ASPxCheckBoxPersonalPhone;
    protected ASPxCheckBox ASPxCheckBoxMobilePhone;
    protected ASPxCheckBox ASPxCheckBoxPersonalEmail;
    protected ASPxCheckBox ASPxCheckBoxEmergencyName;
    protected ASPxCheckBox ASPxCheckBoxEmergencyContact;
    protected ASPxCheckBox ASPxCheckBoxSecondEmergencyContact;
    protected ASPxCheckBox ASPxCheckBoxSecondNameContact;
    protected System.Web.UI.WebControls.Label LabelWidgets;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetMoviments;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetMonthResume;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetWeekSchedule;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetVacations;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetOccupation;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetPerformance;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetBirthdays;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetNews;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetAlerts;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetComms;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetMail;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetExceptions;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetDevices;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetAudit;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetOccupationDevice;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetContingents;
    protected ASPxCheckBox ASPxCheckBoxPortalShowWidgetOccupationZones;
    protected ContentControl ContentControl9;
    protected ASPxCheckBox ASPxCheckBoxUseMonitor;
    protected ASPxLabel ASPxLabelIpServer;
    protected ASPxTextBox ASPxTextBoxIpServer;
    protected ASPxLabel ASPxLabelServerPort;
    protected ASPxSpinEdit ASPxSpinEditServerPort;
    protected ContentControl ContentControlAzure;
    protected ASPxCheckBox ASPxCheckBoxAzureAdEnabled;
    protected System.Web.UI.WebControls.Label LabelAzureConfig;
    protected ASPxLabel ASPxLabelAzureAdIdpLoginUrl;
    protected ASPxTextBox ASPxTextBoxAzureAdIdpLoginUrl;
    protected ASPxLabel ASPxLabelAzureAdIdpEntityId;
    protected ASPxTextBox ASPxTextBoxAzureAdIdpEntityId;
    protected ASPxLabel ASPxLabelAzureAdIdpLogoutUrl;
    protected ASPxTextBox ASPxTextBoxAzureAdIdpLogoutUrl;
    protected ASPxLabel ASPxLabelAzureAdSpEntityId;
    protected ASPxTextBox ASPxTextBoxAzureAdSpEntityId;
    protected ASPxLabel ASPxLabelAzureAdCertificateFile;
    protected System.Web.UI.WebControls.Label ASPxLabelAzureAdCertificateFileName;
    protected ASPxUploadControl UploadControlCertificate;
    protected ContentControl ContentControl10;
    protected ASPxCheckBox ASPxCheckBoxAllowAccessOnAbsences;
    protected ASPxCheckBox ASPxCheckBoxAllowAccessOnHolidays;
    protected ASPxCheckBox ASPxCheckBoxAllowAccessOnVacations;
    protected ASPxLabel ASPxLabelNumberOfDaysToCalcCapacity;
    protected ASPxSpinEdit ASPxSpinEditNumberOfDaysToCalcCapacity;
    protected ASPxLabel ASPxLabelMinIntervalVisitors;
    protected ASPxSpinEdit ASPxSpinEditMinIntervalVisitors;
    protected ASPxLabel ASPxLabelMaxIntervalVisitors;
    protected ASPxSpinEdit ASPxSpinEditMaxIntervalVisitors;
    protected ASPxCheckBox ASPxCheckBoxAntiPassbackEmployees;
    protected ASPxCheckBox ASPxCheckBoxIsAntiPassback;
    protected ASPxCheckBox ASPxCheckBoxIsAntiPassbackReset;
    protected ASPxLabel ASPxLabelAntiPassbackTime;
    protected ASPxTimeEdit ASPxTimeEditAntiPassbackTime;
    protected ASPxLabel ASPxLabelToleranceEntry;
    protected ASPxTimeEdit ASPxTimeEditToleranceEntry;
    protected ASPxLabel ASPxLabelToleranceOut;
    protected ASPxTimeEdit ASPxTimeEditToleranceOut;
    protected ASPxLabel ASPxLabelDefaultVisitorGroups;
    protected ASPxComboBox ASPxComboBoxDefaultVisitorGroups;
    protected ASPxCheckBox ASPxCheckBoxIsOpenButtonsVisible;
    protected ASPxCheckBox ASPxCheckBoxShowNameInDashboardEmployees;
    protected ASPxCheckBox ASPxCheckBoxDoNotDiscountInSameSchedule;
    protected ASPxLabel ASPxLabelTimeToAllowVisitorAccessMovements;
    protected ASPxSpinEdit ASPxSpinEditTimeToAllowVisitorAccessMovements;
    protected ASPxLabel ASPxLabelTimeInSecondsToRefreshCountPeopleDashboard;
    protected ASPxSpinEdit ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard;

    // Left out of the build (README): this legacy version's Page_Load, FillPage, ButtonSave_Click and
    // ASPxButtonTestSendEmail_Click, written for another framework; Configuration.PageLoad, .Save and .Events hold the
    // fuller Page_Load, ButtonSave_Click and ASPxButtonTestSendEmail_Click that are built.
#if CONFIGURATION_LEGACY
    /// <summary>
    /// Initiate the page
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">eventargs</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Sets up the page title and shared base-page state before any control is touched.
        this.InitPage(Common.Resources.Configuration.Configuration.Title);
  
        #region Botões de Comando

        this.ButtonBack.Text = Positions.ButtonBackText;
        this.ButtonBack.ToolTip = Positions.ButtonBackText;
        // The Back button navigates on the client through the top frame's menu and never posts
        // back, so it skips ButtonSave_Click and any edits on the page are not saved.
        this.ButtonBack.ClientSideEvents.Click = "function(s, e){ top.mainMenu.GotoUrl('Index.aspx');}";

        #endregion

        this.ASPxButtonDeleteVacations.Text = Common.Resources.Common.Delete;

        // Controls are filled only on the first request. A postback then keeps the values the user
        // typed, and ButtonSave_Click reads those instead of the stored ones. After a save the
        // page refills itself by calling FillPage.
        if(!this.IsPostBack)
            FillPage();
    }

    /// <summary>
    /// fill all the field of the page
    /// </summary>
    private void FillPage()
    {
        // Loads the single stored configuration. The page shows values from this object and
        // ButtonSave_Click writes back into the same kind of object.
        var configurationStg = this.Service<IConfigurationService>().GetConfiguration();

        // With no stored configuration, every control keeps its markup default and nothing else
        // runs.
        if(configurationStg == null)
            return;

        // The reference with ID 0 supplies the fallback logo id when the configuration has no logo
        // of its own.
        ADomain entity = framework.entities.domain.AEntityFramework.Reference<ADomain>(0);

        #region company

        this.ASPxTextBoxCompanyName.Text = configurationStg.CompanyName;
        this.ASPxTextBoxNIF.Text = configurationStg.NIF;
        this.ASPxTextBoxCountry.Text = configurationStg.Country;
        this.ASPxTextBoxAddress.Text = configurationStg.Address;
        this.ASPxTextBoxPostalCode.Text = configurationStg.Zipcode;
        this.ASPxTextBoxCity.Text = configurationStg.City;
        this.ASPxTextBoxEmail.Text = configurationStg.Email;
        this.ASPxTextBoxPhone.Text = configurationStg.Phone;
        this.ASPxTextBoxFax.Text = configurationStg.Fax;
        // A logo with an ID greater than 0 wins. Otherwise the entity ID is used. Example: Logo is
        // null, so the URL becomes ShowPhoto.aspx?idLogo=<entity.ID>&width=200&height=100.
        this.ASPxImagePhoto.ImageUrl = String.Format("ShowPhoto.aspx?idLogo={0}&width=200&height=100", configurationStg.Logo?.ID > 0 ? configurationStg.Logo.ID : entity.ID);
        // These sizes match the width and height passed in the ShowPhoto query string, so the
        // image is shown at the size it was requested.
        this.ASPxImagePhoto.Height = 100;
        this.ASPxImagePhoto.Width = 200;

        #endregion

        #region data analysis

        this.ASPxCheckBoxAutomaticRecalc.Value = configurationStg.AutomaticDataRecalculate;
        this.ASPxCheckBoxAutoAnaliseMovs.Value = configurationStg.DataAnalysisWithAutomaticMovements;
        this.ASPxCheckBoxAutomaticOutOnDayEnd.Value = configurationStg.AutomaticProcessAllowedMovimentsAndOutForForgot;
        this.ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Value = configurationStg.IgnoreMovimentsDateGreaterThanToday;
        this.ASPxCheckBoxMovsOnInit.Value = configurationStg.MovimentsOnInit;
        this.ASPxSpinEditTimeToCheckOnStart.Value = configurationStg.TimeToCheckOnStart;
        this.ASPxCheckBoxIgnoreSecondsOfMovements.Value = configurationStg.IgnoreSecondsOfMovements;
        this.ASPxSpinEditTimeBetweenMovs.Value = configurationStg.TimeBetweenMovs;
        this.ASPxSpinEditHoursToGetNextDayMovements.Value = configurationStg.HoursToGetNextDayMovements;
        this.ASPxSpinEditroundEffectiveWorkTime.Value = configurationStg.RoundEffectiveWorkTime;
        this.ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value = configurationStg.IgnoreAllMovimentsBetweenSeconds;
        this.ASPxCheckBoxAccessTimeMovimentWithWorkCode.Value = configurationStg.AccessTimeMovimentWithWorkCodeUsedToCalcEffectiveWork;
        this.ASPxCheckBoxMovimentsAssiduity.Value = configurationStg.AssiduityWithMovimentsTime;
        this.ASPxCheckBoxroundEffectiveWork.Value = configurationStg.RoundEffectiveWorkTimeInsteadGiveTolerance;
        this.ASPxCheckBoxroundEffectiveWorkUp.Value = configurationStg.OnlyRoundEffectiveWorkTimeUp;
        this.ASPxSpinEditTimeBetweenAccessMovs.Value = configurationStg.TimeBetweenAccessMovs;
        this.ASPxSpinEditTimeIgnoreTaskMovs.Value = configurationStg.TimeIgnoreTaskMovs;
        this.ASPxCheckBoxAutomaticStartAssiduity.Value = configurationStg.AutomaticStartAssiduity;
        this.ASPxCheckBoxAutomaticCloseTask.Value = configurationStg.AutomaticCloseTask;
        this.ASPxCheckBoxMachinesSelectedInSectorsMovements.Value = configurationStg.MachinesSelectedInSectorsMovements;
        this.ASPxCheckBoxallowMultipleTasksSimultaneously.Value = configurationStg.AllowMultipleTasksSimultaneously;
        this.ASPxCheckBoxroundTaskWork.Value = configurationStg.RoundTaskWork;
        this.ASPxCheckBoxroundTaskWorkUp.Value = configurationStg.OnlyRoundTaskWorkTimeUp;
        this.ASPxSpinEditroundTaskWorkTime.Value = configurationStg.RoundTaskWorkTime;
        this.ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Value = configurationStg.ExtraHoursDiscountTolerancePeriod;
        this.ASPxCheckBoxremoveToleranceTimeFromExtraHours.Value = configurationStg.RemoveToleranceTimeFromExtraHours;
        this.ASPxCheckBoxFullEffectiveHours.Value = configurationStg.FullEffectiveHours;
        this.ASPxCheckBoxmovementsInToleranceCountToWork.Value = configurationStg.MovementsInToleranceCountToWork;
        this.ASPxCheckBoxmovementsInBreakToleranceCountToWork.Value = configurationStg.MovementsInBreakToleranceCountToWork;
        this.ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Value = configurationStg.UseScheduleTimeIfMovementsInTolerancePeriod;
        this.ASPxCheckBoxIgnoreExtraHours.Value = configurationStg.IgnoreExtraHours;
        this.ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Value = configurationStg.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours;
        this.ASPxCheckBoxWorkHoursOnlyInScheduleTime.Value = configurationStg.WorkHoursOnlyInScheduleTime;
        this.ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Value = configurationStg.TimeBeforeOrAfterScheduleAsDayOff;
        this.ASPxCheckBoxHiddeExtraHours.Value = configurationStg.HiddeExtraHours;
        this.ASPxCheckBoxIgnoreHolidays.Value = configurationStg.IgnoreHolidays;
        this.ASPxCheckBoxExtraTime3030.Value = configurationStg.ExtraHoursAddtoWork;
        this.ASPxCheckBoxroundExtraHoursUp.Value = configurationStg.RoundExtraHoursUp;
        this.ASPxCheckBoxRoundParamExtraHours.Value = configurationStg.RoundExtraHours;
        this.ASPxCheckBoxRoundExtraHoursPeriod.Value = configurationStg.RoundExtraHoursPeriod;
        this.ASPxCheckBoxRoundExtraHoursPeriodUp.Value = configurationStg.RoundExtraHoursPeriodUp;
        this.ASPxSpinEditMinTimeForExtraHours.Value = configurationStg.MinTimeForExtraHours;
        this.ASPxSpinEditValueToDiscountFromExtraHours.Value = configurationStg.ValueToDiscountFromExtraHours;
        this.ASPxSpinEditToleranceNightWork.Value = configurationStg.ToleranceNightWork;
        this.ASPxTimeEditStartNightExtraHours.Value = configurationStg.StartNightExtraHours;
        this.ASPxTimeEditEndNightExtraHours.Value = configurationStg.EndNightExtraHours;
        this.ASPxSpinEditMinExtraHoursWorkDays.Value = configurationStg.MinExtraHoursWorkDays;
        this.ASPxSpinEditMaxExtraHoursWorkDays.Value = configurationStg.MaxExtraHoursWorkDays;
        this.ASPxSpinEditMaxExtraHoursNotWorkDays.Value = configurationStg.MaxExtraHoursNotWorkDays;
        this.ASPxSpinEditMaxExtraHoursWeek.Value = configurationStg.MaxExtraHoursWeek;
        this.ASPxSpinEditMaxExtraHoursMonth.Value = configurationStg.MaxExtraHoursMonth;
        this.ASPxSpinEditMaxExtraHoursYear.Value = configurationStg.MaxExtraHoursYear;
        this.ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Value = configurationStg.HolidayAsNormalDayIfEmployeeHasSchedule;
        this.ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value = configurationStg.TimeToRemoveOnDayWithoutSchedule;
        this.ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value = configurationStg.MinWorkTimeOnDayWithoutScheduleToRemoveTime;
        this.ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Value = configurationStg.TypologyExtraHoursOnlyOnDaysWithoutSchedule;
        this.ASPxCheckBoxDiscountOneHourDinnerAfter20h.Value = configurationStg.DiscountOneHourDinnerAfter20h;
        this.ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Value = configurationStg.ExtraHoursOnSaturdayGoesNormal;
        this.ASPxCheckBoxExtraHoursOnSundayGoesNormal.Value = configurationStg.ExtraHoursOnSundayGoesNormal;
        this.ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Value = configurationStg.ExtraHoursOnHolidaysGoesNormal;
        this.ASPxCheckBoxClassifyExtraHoursByCalendarDay.Value = configurationStg.ClassifyExtraHoursByCalendarDay;
        this.ASPxCheckBoxExtraHoursSundayFullTime.Value = configurationStg.ExtraHoursSundayFullTime;
        this.ASPxTimeEditDoNotCountExtraHoursBefore.Value = configurationStg.DoNotCountExtraHoursBefore;
        this.ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value = configurationStg.firstDayOfProcessingExtraHoursUntilAndAfterLimit;
        this.ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Value = configurationStg.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts;

        #endregion

        #region package hours

        this.ASPxCheckBoxUsePackageHours.Value = configurationStg.UsePackageHours;
        this.ASPxCheckBoxAutomaticallyApproved.Value = configurationStg.HourPackageAutomaticallyApprove;
        // A null stored string leaves the drop-down at its markup default. The stored value is a
        // code, and the drop-down shows the matching Text.
        if(configurationStg.HourPackageDaysToUse != null)
        {
            List<WeekDays> lstWeekDays = this.Service<ITypeDomainService>().GetLstWeekDaysFromString(configurationStg.HourPackageDaysToUse);
            // First needs an item whose Value equals the stored string exactly. A non-empty list
            // without such an item raises InvalidOperationException. An empty list falls back to
            // the generic WeekDays label.
            if(lstWeekDays.Count > 0)
                this.ASPxDropDownEdit1.Value = lstWeekDays.First(x => x.Value == configurationStg.HourPackageDaysToUse).Text;
            else
                this.ASPxDropDownEdit1.Value = Common.Resources.Configuration.Configuration.WeekDays;
        }

        // Same mapping as above, applied to the negative hour-bank days.
        if(configurationStg.HourPackageDaysToUseNegative != null)
        {
            List<WeekDays> lstNegativeWeekDays = this.Service<ITypeDomainService>().GetLstWeekDaysFromString(configurationStg.HourPackageDaysToUseNegative);
            if(lstNegativeWeekDays.Count > 0)
                this.ASPxDropDownEditDaysToUsePackageHoursNegative.Value = lstNegativeWeekDays.First(x => x.Value == configurationStg.HourPackageDaysToUseNegative).Text;
            else
                this.ASPxDropDownEditDaysToUsePackageHoursNegative.Value = Common.Resources.Configuration.Configuration.WeekDays;
        }

        this.ASPxCheckBoxNegativeValues.Value = configurationStg.UseNegativeHourPackage;
        this.ASPxCheckBoxShowExtraHours.Value = configurationStg.ShowExtraHoursOnWebPortal;
        this.ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Value = configurationStg.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
        this.ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Value = configurationStg.HourPackageAutomaticallyUsePackageHoursAbsences;
        this.ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Value = configurationStg.HourPackageAutomaticallyUsePackageHoursDelays;
        this.ASPxCheckBoxPermitDiscountFullDayOfAbsence.Value = configurationStg.HourPackagePermitDiscountFullDayOfAbsence;
        this.ASPxCheckBoxHourPackageNeedEmployeeJustification.Value = configurationStg.HourPackageNeedEmployeeJustification;
        this.ASPxCheckBoxHourPackageNotCountNightWork.Value = configurationStg.HourPackageNotCountNightWork;
        this.ASPxSpinEditHourPackageMinDayMinutes.Value = configurationStg.HourPackageMinDayMinutes;
        this.ASPxSpinEditHourPackageMaxDayMinutes.Value = configurationStg.HourPackageMaxDayMinutes;
        this.ASPxSpinEditHourPackageMaxDayMinutesNegative.Value = configurationStg.HourPackageMaxDayMinutesNegative;
        this.ASPxSpinEditHourPackageMaxMonthMinutes.Value = configurationStg.HourPackageMaxMonthMinutes;
        this.ASPxSpinEditHourPackageMaxMonthMinutesNegative.Value = configurationStg.HourPackageMaxMonthMinutesNegative;
        this.ASPxSpinEditHourPackageMaxMonthPass.Value = configurationStg.HourPackageMaxMonthPass;
        this.ASPxSpinEditHourPackageMaxQuarterPass.Value = configurationStg.HourPackageMaxQuarterPass;
        this.ASPxTextBoxHourPackageMaxYearMinutes.Value = configurationStg.HourPackageMaxYearMinutes;
        this.ASPxTextBoxHourPackageMaxYearMinutesNegative.Value = configurationStg.HourPackageMaxYearMinutesNegative;
        this.ASPxTextBoxHourPackageYearTransitionMinutes.Value = configurationStg.HourPackageYearTransitionMinutes;
        this.ASPxCheckBoxUseRoundValues.Value = configurationStg.HourPackageUseRoundValues;
        this.ASPxCheckBoxRoundLower.Value = configurationStg.HourPackageRoundLower;
        this.ASPxCheckBoxRoundHigher.Value = configurationStg.HourPackageRoundHigher;
        this.ASPxCheckBoxhourPackageRoundUp.Value = configurationStg.HourPackageRoundUp;
        this.ASPxComboBoxRoundMinutes.Value = configurationStg.HourPackageRoundMinutes;
        this.ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Value = configurationStg.HourPackageOnlyUnroundedTimeOfExtraHoursCounts;
        this.ASPxCheckBoxHourPackageAutoDisapproveExtraHoursOnApprove.Value = configurationStg.HourPackageAutoDisapproveExtraHoursOnApprove;
        this.ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value = configurationStg.HourPackageNumberOfMinutesToAccumulateForEachExtraHours;
        if(configurationStg.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null)
        {
            // Same mapping from stored code to display text, applied to the days that use the
            // minutes accumulated per extra hour.
            List<WeekDays> lstWhenToHourPackageExtraHoursValues = this.Service<ITypeDomainService>().GetLstWeekDaysFromString(configurationStg.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours);
            // Any() here does the same job as Count > 0 in the two blocks above.
            if(lstWhenToHourPackageExtraHoursValues.Any())
                this.ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Value = lstWhenToHourPackageExtraHoursValues.First(x => x.Value == configurationStg.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours).Text;
            else
                this.ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Value = Common.Resources.Configuration.Configuration.WeekDays;
        }

        this.ASPxCheckBoxSundayDiferent.Value = configurationStg.HourPackageSundayDifPercentage;
        this.ASPxCheckBoxSundayFullDay.Value = configurationStg.HourPackageSundayIsFullDay;
        this.ASPxCheckBoxSundayHalfDay.Value = configurationStg.HourPackageSundayIsHalfDay;
        this.ASPxCheckBoxSundayFixedValue.Value = configurationStg.HourPackageSundayUseFixedValue;
        this.ASPxSpinEditSundayFixedValue.Value = configurationStg.HourPackageSundayMinTimeToUseFixedValue;
        this.ASPxCheckBoxHolidayFullDay.Value = configurationStg.HourPackageHolidayUseFixedValue;
        this.ASPxSpinEditHourPackageHolidayFixedValue.Value = configurationStg.HourPackageHolidayFixedValue;
        this.ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Value = configurationStg.HourPackageHolidayMinTimeToUseFixedValue;
        this.ASPxSpinEditHourPackageFirstToExtraHours.Value = configurationStg.HourPackageFirstToExtraHours;
        this.ASPxSpinEditHourPackageFirstToPackageHours.Value = configurationStg.HourPackageFirstToPackageHours;
        this.ASPxSpinEditHoursPackagePercent.Value = configurationStg.HourPackagePercent;
        this.ASPxSpinEditHourPackageFirstHourPercentage.Value = configurationStg.HourPackageFirstHourPercentage;
        this.ASPxSpinEditHourPackageSecondHourPercentage.Value = configurationStg.HourPackageSecondHourPercentage;
        this.ASPxSpinEditHourPackageThirdHourPercentage.Value = configurationStg.HourPackageThirdHourPercentage;
        this.ASPxSpinEditHourPackageSaturdayPercentage.Value = configurationStg.HourPackageSaturdayPercentage;
        this.ASPxSpinEditHourPackageSundayPercentage.Value = configurationStg.HourPackageSundayPercentage;
        this.ASPxSpinEditHourPackageHolidayPercentage.Value = configurationStg.HourPackageHolidayPercentage;

        #endregion

        #region absences

        this.ASPxGridViewReasons.DataSource = configurationStg.Reasons;
        // Save relies on the key field being ID. GetSelectedFieldValues returns these IDs, and the
        // loop that removes reasons compares them with ReasonJustify.ID.
        this.ASPxGridViewReasons.KeyFieldName = "ID";
        this.ASPxGridViewReasons.DataBind();
        this.ASPxCheckBoxAbsenceInNotFullWork.Value = configurationStg.AbsenceInNotFullWork;
        this.ASPxSpinEditToleranceAddAbsence.Value = configurationStg.ToleranceAddAbsence;
        this.ASPxCheckBoxDiscountAbsencesFromExpectedHours.Value = configurationStg.DiscountAbsencesFromExpectedHours;
        this.ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Value = configurationStg.FaultInCaseOfLateEntryOrEarlyExit;
        this.ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Value = configurationStg.FaultInCaseOfLateEntryOrEarlyExitBreaks;
        this.ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Value = configurationStg.FaultInCaseOfMissingFixedSchedule;
        this.ASPxCheckBoxToleranceCountToLateEntry.Value = configurationStg.ToleranceCountToLateEntry;
        this.ASPxCheckBoxtoleranceCountToEarlyExit.Value = configurationStg.ToleranceCountToEarlyExit;
        this.ASPxCheckBoxBreakCountToLateTime.Value = configurationStg.BreakCountToLateTime;
        this.ASPxCheckBoxaddAbsenceIfNoBreakMovements.Value = configurationStg.AddAbsenceIfNoBreakMovements;
        this.ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration.Value = configurationStg.AddAbsenceIfBreakLongerThanDuration;
        this.ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Value = configurationStg.AddAbsencesAndExtraHoursInExemptSchedules;
        this.ASPxSpinEditMaxLate.Value = configurationStg.MaxLate;
        this.ASPxSpinEditnumberDaysToJustifyAbsences.Value = configurationStg.numberDaysToJustifyAbsences;
        this.ASPxCheckBoxAbsenceInNotApprove.Value = configurationStg.AbsenceInNotApprove;
        this.ASPxCheckBoxAddMonthlyAbsence.Value = configurationStg.AddMonthlyAbsence;
        this.ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion.Value = configurationStg.DoNotRegenerateSystemAbsencesAfterManualDeletion;
        this.ASPxCheckBoxShowLateEvenWithAbsences.Value = configurationStg.ShowLateEvenWithAbsences;
        this.ASPxCheckBoxAlwaysDiscountLateTime.Value = configurationStg.AlwaysDiscountLateTime;

        #endregion

        #region vacations

        this.ASPxSpinEditNumberDays.Value = configurationStg.NumberDays;
        this.ASPxSpinEditVacationsMinConsecutiveDays.Value = configurationStg.MinConsecutiveDays;
        this.ASPxSpinEditNumFuncMax.Value = configurationStg.NumFuncMax;
        this.ASPxCheckBoxMarkVacations.Value = configurationStg.MarkVacations;
        this.ASPxCheckBoxDeleteDay.Value = configurationStg.DeleteDay;
        this.ASPxCheckBoxAllowEmployeesMark.Value = configurationStg.AllowEmployeesMark;
        this.ASPxCheckBoxDontAllowCancelApprovedVacations.Value = configurationStg.DontAllowCancelApprovedVacations;
        this.ASPxTextBoxBreakStart.Value = configurationStg.BreakStart;
        this.ASPxCheckBoxAlertsWhenMovements.Value = configurationStg.AlertsWhenMovements;
        this.ASPxComboBoxColorVacations.Value = configurationStg.ColorVacations;
        this.ASPxComboBoxTextColorVacations.Value = configurationStg.TextColorVacations;
        this.ASPxCheckBoxDifferentColorsWhenMovements.Value = configurationStg.DifferentColorsWhenMovements;
        this.ASPxComboBoxColorVacationsWhenMovements.Value = configurationStg.BackColorVacationsWhenMovements;
        this.ASPxComboBoxTextColorVacationsWhenMovements.Value = configurationStg.TextColorVacationsWhenMovements;
        this.ASPxCheckBoxOptionHalfDay.Value = configurationStg.OptionHalfDay;
        this.ASPxCheckBoxDismarkVacations.Value = configurationStg.DismarkVacations;
        this.ASPxCheckBoxdefaultShowPopupsVacations.Value = configurationStg.defaultShowPopupsVacations;

        #endregion

        #region vacations enhancement rule

        this.ASPxGridViewVacationsnhancementRule.DataSource = configurationStg.VacationsEnhancementRule;
        // Same ID key contract as the reasons grid. Selected IDs in this grid mark vacation
        // enhancement rules for removal on save.
        this.ASPxGridViewVacationsnhancementRule.KeyFieldName = "ID";
        this.ASPxGridViewVacationsnhancementRule.DataBind();

        #endregion

        #region mail

        this.ASPxTextBoxSendServerEmails.Text = configurationStg.SendServerEmails;
        this.ASPxSpinEditPortSend.Value = configurationStg.PortSend;
        this.ASPxCheckBoxUseSmtp.Value = configurationStg.UseSmtp;
        this.ASPxCheckBoxSendEmailsHtml.Value = configurationStg.EmailsHtml;
        this.ASPxCheckBoxSslSend.Value = configurationStg.SslSend;
        this.ASPxSpinEditTimeSend.Value = configurationStg.TimeSend;
        this.ASPxCheckBoxSendCredentials.Value = configurationStg.SendCredentials;
        this.ASPxTextBoxLoginSend.Text = configurationStg.LoginSend;
        this.ASPxTextBoxPassword.Text = configurationStg.PasswordSend;
        this.ASPxTextBoxEmailSend.Text = configurationStg.EmailSend;
        this.ASPxTextBoxNameSend.Text = configurationStg.NameSend;

        #endregion

        #region mobile

        this.ASPxCheckBoxShowBallon.Value = configurationStg.ShowBallonOnBlankSpaces;
        this.ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Value = configurationStg.NeedToBeInZoneForMovimentsBeAccepted;
        this.ASPxCheckBoxUseLocalTime.Value = configurationStg.UseLocalTime;
        this.ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Value = configurationStg.ShowDetailedInformationInOutMobileMovements;
        // A null stored flag shows as checked. On save the checkbox value is written back as a
        // plain bool, so an unset flag is stored as true.
        this.ASPxCheckBoxIgnoreCoordinates.Value = configurationStg.IgnoreCoordinates == null || (bool)configurationStg.IgnoreCoordinates;
        this.ASPxCheckBoxAllowMultiSelect.Value = configurationStg.MobileAllowMultipleEmployee;
        this.ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Value = configurationStg.AllowSelectAllEmployeesInMobileMultipleMovements;
        this.ASPxCheckBoxrequiredObservationOnMobile.Value = configurationStg.RequiredObservationOnMobile;
        this.ASPxCheckBoxautomaticMovements.Value = configurationStg.AutomaticMovements;
        this.ASPxCheckBoxAutomaticTaskMovements.Value = configurationStg.AutomaticTaskMovements;
        this.ASPxCheckBoxautomaticMovementsInBackGround.Value = configurationStg.AutomaticMovementsInBackGround;
        this.ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value = configurationStg.MinimumMetersToSendAutomaticMov;
        this.ASPxSpinEditminimumTimeCheckAutomaticMovements.Value = configurationStg.MinimumSecondsToSendAutomaticMov;
        this.ASPxCheckBoxAllowTaskMode.Value = configurationStg.AllowMobileTaskMovs;
        this.ASPxCheckBoxallowCanteenMode.Value = configurationStg.AllowMobileCanteenMovs;

        #endregion

        #region approvals

        this.ASPxCheckBoxApprovalByLevels.Value = configurationStg.ApprovalByLevels;
        this.ASPxCheckBoxApprovalLevelUp.Value = configurationStg.ApprovalLevelUp;
        this.ASPxSpinEditNumberDaysToLevelUpApproval.Value = configurationStg.NumberDaysToLevelUpApproval;
        this.ASPxCheckBoxRequiredNumberOfApprovals.Value = configurationStg.RequiredNumberOfApprovals;
        this.ASPxSpinEditNumberRequiredApprovals.Value = configurationStg.NumberRequiredApprovals;
        this.ASPxCheckBoxApprovalVacationsRequired.Value = configurationStg.ApprovalVacationsRequired;
        this.ASPxCheckBoxApprovalByLevelsVacations.Value = configurationStg.ApprovalByLevelsVacations;
        this.ASPxCheckBoxApprovalOlderVacationsRequired.Value = configurationStg.ApprovalOlderVacationsRequired;
        this.ASPxCheckBoxApprovalAbsencesRequired.Value = configurationStg.ApprovalAbsencesRequired;
        this.ASPxCheckBoxApprovalByLevelsAbsences.Value = configurationStg.ApprovalByLevelsAbsences;
        this.ASPxCheckBoxApprovalMovimentsRequired.Value = configurationStg.ApprovalMovimentsRequired;
        this.ASPxCheckBoxApprovalByLevelsMoviments.Value = configurationStg.ApprovalByLevelsMoviments;
        this.ASPxCheckBoxApprovalExtraHoursRequired.Value = configurationStg.ApprovalExtraHoursRequired;
        this.ASPxCheckBoxApprovalByLevelsExtraHours.Value = configurationStg.ApprovalByLevelsExtraHours;
        this.ASPxCheckBoxNeedApprovedBySuperior.Value = configurationStg.NeedApprovedBySuperior;
        this.ASPxCheckBoxAutomaticApproveSystemFaults.Value = configurationStg.AutomaticApproveSystemFaults;
        this.ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval.Value = configurationStg.TaskManagementSectorsMovementsApproval;
        this.ASPxCheckBoxneedMobileTaskManagementMovementsApproval.Value = configurationStg.MobileTaskManagementMovementsApproval;
        this.ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value = configurationStg.AutomaticallyApproveTaskManagementMovementsAfterXDays;
        this.ASPxCheckBoxApprovalNewEmployeesRequired.Value = configurationStg.ApprovalNewEmployeesRequired;
        this.ASPxCheckBoxApprovalEditEmployeesRequired.Value = configurationStg.ApprovalEditEmployeesRequired;
        this.ASPxCheckBoxApprovalDeleteEmployeesRequired.Value = configurationStg.ApprovalDeleteEmployeesRequired;
        this.ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Value = configurationStg.RequiredApprovalMovementsOutsideSchedule;
        this.ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Value = configurationStg.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;

        #endregion

        #region reports

        this.ASPxTextBoxDescription.Text = configurationStg.Description;
        // The default schedule is set only for an ID above 0. Value and Text are both filled so
        // the combo can show the description even when its item list is not loaded.
        if(configurationStg.DefaultSchedule?.ID > 0)
        {
            this.ASPxComboBoxDefaultSchedule.Value = configurationStg.DefaultSchedule.ID;
            this.ASPxComboBoxDefaultSchedule.Text = configurationStg.DefaultSchedule.Description;
        }

        // The time zone is left at the combo default when no id is stored. On save, an empty combo
        // stores null.
        if(!string.IsNullOrEmpty(configurationStg.GmtTimeId))
        {
            this.ASPxComboBoxGmtTime.Value = configurationStg.GmtTimeId;
        }

        this.ASPxCheckBoxShowAbsencesColor.Value = configurationStg.ShowAbsencesColor;
        this.ASPxCheckBoxshowBlankSpacesInOddMovements.Value = configurationStg.ShowBlankSpacesInOddMovements;

        // Colors are loaded through Value but saved from Text, so the combo's value and text must
        // be the same string for a save to round-trip.
        this.ASPxComboBoxColor.Value = configurationStg.BackColor;
        this.ASPxComboBoxTextColor.Value = configurationStg.TextColor;
        this.ASPxComboBoxCorFeriados.Value = configurationStg.BackColorHolidays;
        this.ASPxComboBoxTextoFeriados.Value = configurationStg.TextColorHolidays;
        this.ASPxComboBoxExceptionsBackColor.Value = configurationStg.ExceptionsBackColor;
        this.ASPxComboBoxExceptionsTextColor.Value = configurationStg.ExceptionsTextColor;
        this.ASPxComboBoxApprovalsBackColor.Value = configurationStg.ApprovalsBackColor;
        this.ASPxComboBoxApprovalsTextColor.Value = configurationStg.ApprovalsTextColor;
        this.ASPxSpinEditFirstDay.Value = configurationStg.FirstDay;
        this.ASPxSpinEditNumberDaysToPass.Value = configurationStg.NumberDaysToPass;
        this.ASPxCheckBoxMovimentApplication.Value = configurationStg.MovimentApplication;
        this.ASPxSpinEditDaysMov.Value = configurationStg.DaysMov;
        this.ASPxCheckBoxNeedTwoFactors.Value = configurationStg.NeedTwoFactors;
        this.ASPxSpinEditMaxMinutes.Value = configurationStg.MaxMinutes;
        this.ASPxCheckBoxCodeAuth.Value = configurationStg.CodeAuth;
        this.ASPxCheckBoxCodeAuthSms.Value = configurationStg.CodeAuthSms;
        this.ASPxMemocustomReportHeaderText.Text = configurationStg.CustomReportHeaderText;
        this.ASPxCheckBoxrequiredMaterialRequestOptions.Value = configurationStg.RequiredMaterialRequestOptions;
        this.ASPxCheckBoxshowEmployeesDepartmentInAllReports.Value = configurationStg.ShowEmployeesDepartmentInAllReports;
        this.ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Value = configurationStg.ShowRhNumberInsteadNumberOnReports;
        this.ASPxCheckBoxValidateEmployeeEnable.Value = configurationStg.ValidateEmployeeEnable;
        this.ASPxCheckBoxValidateEmployeeIdentityTicketDate.Value = configurationStg.ValidateEmployeeIdentityTicketDate;
        this.ASPxCheckBoxValidateEmployeeAptitudeExams.Value = configurationStg.ValidateEmployeeAptitudeExams;
        this.ASPxCheckBoxValidateEmployeeA1.Value = configurationStg.ValidateEmployeeA1;
        this.ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value = configurationStg.numberOfMonthsToKeepInEtiTasksIntegration;
        this.ASPxDateEditdateOfNextProofOfLife.Value = configurationStg.dateOfNextProofOfLife;

        #endregion

        #region mobile access

        this.ASPxTextBoxRegular.Value = configurationStg.Regular;
        this.ASPxCheckBoxShowBirthdayInformation.Value = configurationStg.ShowBirthdayInformation;
        // Each nullable self-service field and widget flag below reads null as checked. Example:
        // DataNasc == null shows the box ticked, and saving then stores true.
        this.ASPxCheckBoxNoEditNone.Value = configurationStg.NoEditNone == null || (bool)configurationStg.NoEditNone;
        this.ASPxCheckBoxDataNasc.Value = configurationStg.DataNasc == null || (bool)configurationStg.DataNasc;
        this.ASPxCheckDataGenre.Value = configurationStg.DataGenre == null || (bool)configurationStg.DataGenre;
        this.ASPxCheckBoxDataCivil.Value = configurationStg.DataCivil == null || (bool)configurationStg.DataCivil;
        this.ASPxCheckBoxDataIdentification.Value = configurationStg.DataIdentification == null || (bool)configurationStg.DataIdentification;
        this.ASPxCheckBoxDataDataIdentification.Value = configurationStg.DataDataIdentification == null || (bool)configurationStg.DataDataIdentification;
        this.ASPxCheckBoxCityIdentification.Value = configurationStg.CityIdentification == null || (bool)configurationStg.CityIdentification;
        this.ASPxCheckBoxNif.Value = configurationStg.Nif == null || (bool)configurationStg.Nif;
        this.ASPxCheckBoxSecurity.Value = configurationStg.Security == null || (bool)configurationStg.Security;
        this.ASPxCheckBoxPassport.Value = configurationStg.Passport == null || (bool)configurationStg.Passport;
        this.ASPxCheckBoxNumDependentes.Value = configurationStg.NumDependents == null || (bool)configurationStg.NumDependents;
        this.ASPxCheckBoxNumChilds.Value = configurationStg.NumChilds == null || (bool)configurationStg.NumChilds;
        this.ASPxCheckBoxNationality.Value = configurationStg.Nationality == null || (bool)configurationStg.Nationality;
        this.ASPxCheckBoxHabilitations.Value = configurationStg.Habilitations == null || (bool)configurationStg.Habilitations;
        this.ASPxCheckBoxNib.Value = configurationStg.Nib == null || (bool)configurationStg.Nib;
        this.ASPxCheckBoxAddress.Value = configurationStg.Address1 == null || (bool)configurationStg.Address1;
        this.ASPxCheckBoxPostalCode.Value = configurationStg.PostalCode == null || (bool)configurationStg.PostalCode;
        this.ASPxCheckBoxCity.Value = configurationStg.City1 == null || (bool)configurationStg.City1;
        this.ASPxCheckBoxPersonalPhone.Value = configurationStg.PhonePersonal == null || (bool)configurationStg.PhonePersonal;
        this.ASPxCheckBoxMobilePhone.Value = configurationStg.MobilePhone == null || (bool)configurationStg.MobilePhone;
        this.ASPxCheckBoxPersonalEmail.Value = configurationStg.EmailPersonal == null || (bool)configurationStg.EmailPersonal;
        this.ASPxCheckBoxEmergencyName.Value = configurationStg.NameContact == null || (bool)configurationStg.NameContact;
        this.ASPxCheckBoxEmergencyContact.Value = configurationStg.Contact == null || (bool)configurationStg.Contact;
        this.ASPxCheckBoxSecondEmergencyContact.Value = configurationStg.Contact1 == null || (bool)configurationStg.Contact1;
        this.ASPxCheckBoxSecondNameContact.Value = configurationStg.NameContact1 == null || (bool)configurationStg.NameContact1;
        this.ASPxCheckBoxPortalShowWidgetMoviments.Value = configurationStg.PortalShowWidgetMoviments == null || (bool)configurationStg.PortalShowWidgetMoviments;
        this.ASPxCheckBoxPortalShowWidgetMonthResume.Value = configurationStg.PortalShowWidgetMonthResume == null || (bool)configurationStg.PortalShowWidgetMonthResume;
        this.ASPxCheckBoxPortalShowWidgetWeekSchedule.Value = configurationStg.PortalShowWidgetWeekSchedule == null || (bool)configurationStg.PortalShowWidgetWeekSchedule;
        this.ASPxCheckBoxPortalShowWidgetVacations.Value = configurationStg.PortalShowWidgetVacations == null || (bool)configurationStg.PortalShowWidgetVacations;
        this.ASPxCheckBoxPortalShowWidgetOccupation.Value = configurationStg.PortalShowWidgetOccupation == null || (bool)configurationStg.PortalShowWidgetOccupation;
        this.ASPxCheckBoxPortalShowWidgetPerformance.Value = configurationStg.PortalShowWidgetPerformance == null || (bool)configurationStg.PortalShowWidgetPerformance;
        this.ASPxCheckBoxPortalShowWidgetBirthdays.Value = configurationStg.PortalShowWidgetBirthdays == null || (bool)configurationStg.PortalShowWidgetBirthdays;
        this.ASPxCheckBoxPortalShowWidgetNews.Value = configurationStg.PortalShowWidgetNews == null || (bool)configurationStg.PortalShowWidgetNews;
        this.ASPxCheckBoxPortalShowWidgetAlerts.Value = configurationStg.PortalShowWidgetAlerts == null || (bool)configurationStg.PortalShowWidgetAlerts;
        this.ASPxCheckBoxPortalShowWidgetComms.Value = configurationStg.PortalShowWidgetComms == null || (bool)configurationStg.PortalShowWidgetComms;
        this.ASPxCheckBoxPortalShowWidgetMail.Value = configurationStg.PortalShowWidgetMail == null || (bool)configurationStg.PortalShowWidgetMail;
        this.ASPxCheckBoxPortalShowWidgetExceptions.Value = configurationStg.PortalShowWidgetException == null || (bool)configurationStg.PortalShowWidgetException;
        this.ASPxCheckBoxPortalShowWidgetDevices.Value = configurationStg.PortalShowWidgetDevices == null || (bool)configurationStg.PortalShowWidgetDevices;
        this.ASPxCheckBoxPortalShowWidgetAudit.Value = configurationStg.PortalShowWidgetAudit == null || (bool)configurationStg.PortalShowWidgetAudit;
        this.ASPxCheckBoxPortalShowWidgetOccupationDevice.Value = configurationStg.PortalShowWidgetOccupationDevice == null || (bool)configurationStg.PortalShowWidgetOccupationDevice;
        this.ASPxCheckBoxPortalShowWidgetContingents.Value = configurationStg.PortalShowWidgetOccupationContingent == null || (bool)configurationStg.PortalShowWidgetOccupationContingent;
        this.ASPxCheckBoxPortalShowWidgetOccupationZones.Value = configurationStg.PortalShowWidgetOccupationZone == null || (bool)configurationStg.PortalShowWidgetOccupationZone;
        this.ASPxCheckBoxUseMonitor.Value = configurationStg.useMonitor;
        // An empty stored address falls back to this machine's host name. Saving unchanged then
        // stores the host name.
        this.ASPxTextBoxIpServer.Text = String.IsNullOrEmpty(configurationStg.ipServer) ? System.Net.Dns.GetHostName() : configurationStg.ipServer;
        // A null or "0" port is shown as 880. Saving unchanged stores "880".
        this.ASPxSpinEditServerPort.Value = configurationStg.serverPort == null || configurationStg.serverPort == "0" ? "880" : configurationStg.serverPort;

        #endregion

        #region azure ad

        this.ASPxCheckBoxAzureAdEnabled.Value = configurationStg.AzureAdEnabled;
        this.ASPxTextBoxAzureAdIdpLoginUrl.Value = configurationStg.AzureAdIdpLoginUrl;
        this.ASPxTextBoxAzureAdIdpEntityId.Value = configurationStg.AzureAdIdpEntityId;
        this.ASPxTextBoxAzureAdIdpLogoutUrl.Value = configurationStg.AzureAdIdpLogoutUrl;
        this.ASPxTextBoxAzureAdSpEntityId.Value = configurationStg.AzureAdSpEntityId;
        this.ASPxLabelAzureAdCertificateFileName.Text = configurationStg.AzureAdCertificateFile?.FileDescription ?? "";

        #endregion

        #region zones and antipassback

        this.ASPxCheckBoxAllowAccessOnAbsences.Value = configurationStg.AllowAccessOnAbsences;
        this.ASPxCheckBoxAllowAccessOnHolidays.Value = configurationStg.AllowAccessOnHolidays;
        this.ASPxCheckBoxAllowAccessOnVacations.Value = configurationStg.AllowAccessOnVacations;
        this.ASPxSpinEditNumberOfDaysToCalcCapacity.Value = configurationStg.NumberOfDaysToCalcCapacity;
        this.ASPxSpinEditMinIntervalVisitors.Value = configurationStg.MinIntervalVisitors;
        this.ASPxSpinEditMaxIntervalVisitors.Value = configurationStg.MaxIntervalVisitors;
        this.ASPxCheckBoxAntiPassbackEmployees.Value = configurationStg.AntiPassbackEmployees;
        this.ASPxCheckBoxIsAntiPassback.Value = configurationStg.IsAntiPassback;
        this.ASPxCheckBoxIsAntiPassbackReset.Value = configurationStg.IsAntiPassbackReset;
        // A default DateTime means the value was never set, so the time edit shows 00:01 instead.
        // Only the time of day counts here; the 2001-01-01 date only gives the DateTime a valid
        // value.
        this.ASPxTimeEditAntiPassbackTime.Value = configurationStg.AntiPassbackTime == new DateTime()
                                                      ? new DateTime(2001, 1, 1, 0, 1, 0)
                                                      : configurationStg.AntiPassbackTime;
        // Same 00:01 fallback for an unset entry tolerance.
        this.ASPxTimeEditToleranceEntry.Value = configurationStg.ToleranceEntry == new DateTime()
                                                    ? new DateTime(2001, 1, 1, 0, 01, 0)
                                                    : configurationStg.ToleranceEntry;
        // Same 00:01 fallback for an unset exit tolerance.
        this.ASPxTimeEditToleranceOut.Value = configurationStg.ToleranceOut == new DateTime()
                                                  ? new DateTime(2001, 1, 1, 0, 01, 0)
                                                  : configurationStg.ToleranceOut;
        // The property pattern matches only a non-null group with an ID above 0. Value and Text
        // are both set, as for the default schedule.
        if(configurationStg.VisitorGroupsDefault is { ID: > 0 })
        {
            this.ASPxComboBoxDefaultVisitorGroups.Value = configurationStg.VisitorGroupsDefault.ID;
            this.ASPxComboBoxDefaultVisitorGroups.Text = configurationStg.VisitorGroupsDefault.Description;
        }

        this.ASPxCheckBoxIsOpenButtonsVisible.Value = configurationStg.IsOpenButtonsVisible;
        this.ASPxCheckBoxShowNameInDashboardEmployees.Value = configurationStg.ShowNameInDashboardEmployees;
        this.ASPxSpinEditTimeToAllowVisitorAccessMovements.Value = configurationStg.timeToAllowVisitorAccessMovements;
        this.ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value = configurationStg.TimeInSecondsToRefreshCountPeopleDashboard;
        this.ASPxCheckBoxDoNotDiscountInSameSchedule.Value = configurationStg.DoNotDiscountInSameSchedule;

        #endregion

        #region dashboard

        this.ASPxCheckBoxBirthdayDash.Value = configurationStg.BirthdayDash;
        this.ASPxCheckBoxThreeBirthday.Value = configurationStg.ThreeBirthday;

        #endregion

        #region login AD - ACTIVE DIRECTORY

        this.ASPxCheckBoxLoginAD.Value = configurationStg.LoginActiveDirectory;
        this.ASPxCheckBoxshowActiveDirectoryLoginPage.Value = configurationStg.ShowActiveDirectoryLoginPage;
        this.ASPxTextBoxdefaultDomainName.Text = configurationStg.domainNameForDefaultLogin;
        // These four fields were already set in the reports section from the same values. Setting
        // them again here gives the same result.
        this.ASPxCheckBoxNeedTwoFactors.Value = configurationStg.NeedTwoFactors;
        this.ASPxSpinEditMaxMinutes.Value = configurationStg.MaxMinutes;
        this.ASPxCheckBoxCodeAuth.Value = configurationStg.CodeAuth;
        this.ASPxCheckBoxCodeAuthSms.Value = configurationStg.CodeAuthSms;

        #endregion
    }

    /// <summary>
    /// Save the configuration
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">eventargs</param>
    protected void ButtonSave_Click(Object sender, EventArgs e)
    {
        // Saving goes ahead only when IsMobile() returns true. Otherwise the click does nothing
        // and nothing is written.
        if(!this.IsMobile())
            return;

        // The stored entity is loaded and overwritten field by field. Any property not set below
        // keeps its stored value.
        var configuration = this.Service<IConfigurationService>().GetConfiguration();

        #region company

        configuration.CompanyName = this.ASPxTextBoxCompanyName.Text;
        configuration.NIF = this.ASPxTextBoxNIF.Text;
        configuration.Country = this.ASPxTextBoxCountry.Text;
        configuration.Address = this.ASPxTextBoxAddress.Text;
        configuration.Zipcode = this.ASPxTextBoxPostalCode.Text;
        configuration.City = this.ASPxTextBoxCity.Text;
        configuration.Email = this.ASPxTextBoxEmail.Text;
        configuration.Phone = this.ASPxTextBoxPhone.Text;
        configuration.Fax = this.ASPxTextBoxFax.Text;

        #endregion

        #region data analysis

        // Each (bool) cast unboxes the checkbox value and throws if that value is null. Every
        // checkbox read here must post a boolean.
        configuration.AutomaticDataRecalculate = (bool)this.ASPxCheckBoxAutomaticRecalc.Value;
        configuration.DataAnalysisWithAutomaticMovements = (bool)this.ASPxCheckBoxAutoAnaliseMovs.Value;
        configuration.AutomaticProcessAllowedMovimentsAndOutForForgot = (bool)this.ASPxCheckBoxAutomaticOutOnDayEnd.Value;
        // Spin edits with no value are saved as 0. The (int) cast unboxes, so it throws unless the
        // control holds a boxed int. A decimal value would throw too.
        configuration.TimeToCheckOnStart = this.ASPxSpinEditTimeToCheckOnStart.Value != null ? (int)(this.ASPxSpinEditTimeToCheckOnStart.Value) : 0;
        configuration.IgnoreSecondsOfMovements = (bool)this.ASPxCheckBoxIgnoreSecondsOfMovements.Value;
        configuration.IgnoreMovimentsDateGreaterThanToday = (bool)this.ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Value;
        configuration.MovimentsOnInit = (bool)this.ASPxCheckBoxMovsOnInit.Value;
        configuration.TimeBetweenMovs = this.ASPxSpinEditTimeBetweenMovs.Value != null ? (int)(this.ASPxSpinEditTimeBetweenMovs.Value) : 0;
        configuration.HoursToGetNextDayMovements = this.ASPxSpinEditHoursToGetNextDayMovements.Value != null ? (int)(this.ASPxSpinEditHoursToGetNextDayMovements.Value) : 0;
        configuration.RoundEffectiveWorkTime = this.ASPxSpinEditroundEffectiveWorkTime.Value != null ? (int)(this.ASPxSpinEditroundEffectiveWorkTime.Value) : 0;
        configuration.IgnoreAllMovimentsBetweenSeconds = this.ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value != null ? (int)(this.ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value) : 0;
        configuration.AccessTimeMovimentWithWorkCodeUsedToCalcEffectiveWork = (bool)this.ASPxCheckBoxAccessTimeMovimentWithWorkCode.Value;
        configuration.AssiduityWithMovimentsTime = (bool)this.ASPxCheckBoxMovimentsAssiduity.Value;
        configuration.RoundEffectiveWorkTimeInsteadGiveTolerance = (bool)this.ASPxCheckBoxroundEffectiveWork.Value;
        configuration.OnlyRoundEffectiveWorkTimeUp = (bool)this.ASPxCheckBoxroundEffectiveWorkUp.Value;
        configuration.TimeBetweenAccessMovs = this.ASPxSpinEditTimeBetweenAccessMovs.Value != null ? (int)(this.ASPxSpinEditTimeBetweenAccessMovs.Value) : 0;
        configuration.TimeIgnoreTaskMovs = this.ASPxSpinEditTimeIgnoreTaskMovs.Value != null ? (int)(this.ASPxSpinEditTimeIgnoreTaskMovs.Value) : 0;
        configuration.AutomaticStartAssiduity = (bool)this.ASPxCheckBoxAutomaticStartAssiduity.Value;
        configuration.AutomaticCloseTask = (bool)this.ASPxCheckBoxAutomaticCloseTask.Value;
        configuration.MachinesSelectedInSectorsMovements = (bool)this.ASPxCheckBoxMachinesSelectedInSectorsMovements.Value;
        configuration.AllowMultipleTasksSimultaneously = (bool)this.ASPxCheckBoxallowMultipleTasksSimultaneously.Value;
        configuration.RoundTaskWorkTime = this.ASPxSpinEditroundTaskWorkTime.Value != null ? (int)(this.ASPxSpinEditroundTaskWorkTime.Value) : 0;
        configuration.RoundTaskWork = (bool)this.ASPxCheckBoxroundTaskWork.Value;
        configuration.OnlyRoundTaskWorkTimeUp = (bool)this.ASPxCheckBoxroundTaskWorkUp.Value;
        configuration.ExtraHoursDiscountTolerancePeriod = (bool)this.ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Value;
        configuration.RemoveToleranceTimeFromExtraHours = (bool)this.ASPxCheckBoxremoveToleranceTimeFromExtraHours.Value;
        configuration.FullEffectiveHours = (bool)this.ASPxCheckBoxFullEffectiveHours.Value;
        configuration.MovementsInToleranceCountToWork = (bool)this.ASPxCheckBoxmovementsInToleranceCountToWork.Value;
        configuration.MovementsInBreakToleranceCountToWork = (bool)this.ASPxCheckBoxmovementsInBreakToleranceCountToWork.Value;
        configuration.UseScheduleTimeIfMovementsInTolerancePeriod = (bool)this.ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Value;
        configuration.IgnoreExtraHours = (bool)this.ASPxCheckBoxIgnoreExtraHours.Value;
        configuration.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours = (bool)this.ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Value;
        configuration.WorkHoursOnlyInScheduleTime = (bool)this.ASPxCheckBoxWorkHoursOnlyInScheduleTime.Value;
        configuration.TimeBeforeOrAfterScheduleAsDayOff = (bool)this.ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Value;
        configuration.HiddeExtraHours = (bool)this.ASPxCheckBoxHiddeExtraHours.Value;
        configuration.IgnoreHolidays = (bool)this.ASPxCheckBoxIgnoreHolidays.Value;
        configuration.ExtraHoursAddtoWork = (bool)this.ASPxCheckBoxExtraTime3030.Value;
        configuration.RoundExtraHoursUp = (bool)this.ASPxCheckBoxroundExtraHoursUp.Value;
        configuration.RoundExtraHours = (bool)this.ASPxCheckBoxRoundParamExtraHours.Value;
        configuration.RoundExtraHoursPeriod = (bool)this.ASPxCheckBoxRoundExtraHoursPeriod.Value;
        configuration.RoundExtraHoursPeriodUp = (bool)this.ASPxCheckBoxRoundExtraHoursPeriodUp.Value;
        configuration.MinTimeForExtraHours = this.ASPxSpinEditMinTimeForExtraHours.Value != null ? (int)(this.ASPxSpinEditMinTimeForExtraHours.Value) : 0;
        configuration.ValueToDiscountFromExtraHours = this.ASPxSpinEditValueToDiscountFromExtraHours.Value != null ? (int)(this.ASPxSpinEditValueToDiscountFromExtraHours.Value) : 0;
        configuration.ToleranceNightWork = this.ASPxSpinEditToleranceNightWork.Value != null ? (int)(this.ASPxSpinEditToleranceNightWork.Value) : 0;
        // Time edits are cast straight to DateTime, so an empty time edit throws here.
        configuration.StartNightExtraHours = (DateTime)this.ASPxTimeEditStartNightExtraHours.Value;
        configuration.EndNightExtraHours = (DateTime)this.ASPxTimeEditEndNightExtraHours.Value;
        configuration.MinExtraHoursWorkDays = this.ASPxSpinEditMinExtraHoursWorkDays.Value != null ? (int)(this.ASPxSpinEditMinExtraHoursWorkDays.Value) : 0;
        configuration.MaxExtraHoursWorkDays = this.ASPxSpinEditMaxExtraHoursWorkDays.Value != null ? (int)(this.ASPxSpinEditMaxExtraHoursWorkDays.Value) : 0;
        configuration.MaxExtraHoursNotWorkDays = this.ASPxSpinEditMaxExtraHoursNotWorkDays.Value != null ? (int)(this.ASPxSpinEditMaxExtraHoursNotWorkDays.Value) : 0;
        configuration.MaxExtraHoursWeek = this.ASPxSpinEditMaxExtraHoursWeek.Value != null ? (int)(this.ASPxSpinEditMaxExtraHoursWeek.Value) : 0;
        configuration.MaxExtraHoursMonth = this.ASPxSpinEditMaxExtraHoursMonth.Value != null ? (int)(this.ASPxSpinEditMaxExtraHoursMonth.Value) : 0;
        configuration.MaxExtraHoursYear = this.ASPxSpinEditMaxExtraHoursYear.Value != null ? (int)(this.ASPxSpinEditMaxExtraHoursYear.Value) : 0;
        configuration.HolidayAsNormalDayIfEmployeeHasSchedule = (bool)this.ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Value;
        configuration.TimeToRemoveOnDayWithoutSchedule = this.ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value != null ? (int)(this.ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value) : 0;
        configuration.MinWorkTimeOnDayWithoutScheduleToRemoveTime = this.ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value != null ? (int)(this.ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value) : 0;
        configuration.TypologyExtraHoursOnlyOnDaysWithoutSchedule = (bool)this.ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Value;
        configuration.DiscountOneHourDinnerAfter20h = (bool)this.ASPxCheckBoxDiscountOneHourDinnerAfter20h.Value;
        configuration.ExtraHoursOnSaturdayGoesNormal = (bool)this.ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Value;
        configuration.ExtraHoursOnSundayGoesNormal = (bool)this.ASPxCheckBoxExtraHoursOnSundayGoesNormal.Value;
        configuration.ExtraHoursOnHolidaysGoesNormal = (bool)this.ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Value;
        configuration.ClassifyExtraHoursByCalendarDay = (bool)this.ASPxCheckBoxClassifyExtraHoursByCalendarDay.Value;
        configuration.ExtraHoursSundayFullTime = (bool)this.ASPxCheckBoxExtraHoursSundayFullTime.Value;
        configuration.DoNotCountExtraHoursBefore = (DateTime)this.ASPxTimeEditDoNotCountExtraHoursBefore.Value;
        configuration.firstDayOfProcessingExtraHoursUntilAndAfterLimit = this.ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value != null ? (int)(this.ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value) : 0;
        configuration.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts = (bool)this.ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Value;

        #endregion

        #region package hours

        configuration.UsePackageHours = (bool)this.ASPxCheckBoxUsePackageHours.Value;
        configuration.HourPackageAutomaticallyApprove = (bool)this.ASPxCheckBoxAutomaticallyApproved.Value;
        // This turns the displayed text back into the stored code, the reverse of the mapping in
        // FillPage. First throws when no item's Text equals the drop-down text, and ToString
        // throws on a null value.
        configuration.HourPackageDaysToUse = this.Service<ITypeDomainService>().GetLstWeekDaysFromString(this.ASPxDropDownEdit1.Value.ToString()).First(x => x.Text == this.ASPxDropDownEdit1.Value.ToString()).Value;
        configuration.HourPackageDaysToUseNegative = this.Service<ITypeDomainService>().GetLstWeekDaysFromString(this.ASPxDropDownEditDaysToUsePackageHoursNegative.Value.ToString()).First(x => x.Text == this.ASPxDropDownEditDaysToUsePackageHoursNegative.Value.ToString()).Value;
        configuration.UseNegativeHourPackage = (bool)this.ASPxCheckBoxNegativeValues.Value;
        configuration.ShowExtraHoursOnWebPortal = (bool)this.ASPxCheckBoxShowExtraHours.Value;
        configuration.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork = (bool)this.ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Value;
        configuration.HourPackageAutomaticallyUsePackageHoursAbsences = (bool)this.ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Value;
        configuration.HourPackageAutomaticallyUsePackageHoursDelays = (bool)this.ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Value;
        configuration.HourPackagePermitDiscountFullDayOfAbsence = (bool)this.ASPxCheckBoxPermitDiscountFullDayOfAbsence.Value;
        configuration.HourPackageNeedEmployeeJustification = (bool)this.ASPxCheckBoxHourPackageNeedEmployeeJustification.Value;
        configuration.HourPackageNotCountNightWork = (bool)this.ASPxCheckBoxHourPackageNotCountNightWork.Value;
        configuration.HourPackageMinDayMinutes = this.ASPxSpinEditHourPackageMinDayMinutes.Value != null ? (int)(this.ASPxSpinEditHourPackageMinDayMinutes.Value) : 0;
        configuration.HourPackageMaxDayMinutes = this.ASPxSpinEditHourPackageMaxDayMinutes.Value != null ? (int)(this.ASPxSpinEditHourPackageMaxDayMinutes.Value) : 0;
        configuration.HourPackageMaxDayMinutesNegative = this.ASPxSpinEditHourPackageMaxDayMinutesNegative.Value != null ? (int)(this.ASPxSpinEditHourPackageMaxDayMinutesNegative.Value) : 0;
        configuration.HourPackageMaxMonthMinutes = this.ASPxSpinEditHourPackageMaxMonthMinutes.Value != null ? (int)(this.ASPxSpinEditHourPackageMaxMonthMinutes.Value) : 0;
        configuration.HourPackageMaxMonthMinutesNegative = this.ASPxSpinEditHourPackageMaxMonthMinutesNegative.Value != null ? (int)(this.ASPxSpinEditHourPackageMaxMonthMinutesNegative.Value) : 0;
        configuration.HourPackageMaxMonthPass = this.ASPxSpinEditHourPackageMaxMonthPass.Value != null ? (int)(this.ASPxSpinEditHourPackageMaxMonthPass.Value) : 0;
        configuration.HourPackageMaxQuarterPass = this.ASPxSpinEditHourPackageMaxQuarterPass.Value != null ? (int)(this.ASPxSpinEditHourPackageMaxQuarterPass.Value) : 0;
        // These text boxes are unboxed straight to int, so their Value must be a boxed int, not a
        // string or null.
        configuration.HourPackageMaxYearMinutes = (int)this.ASPxTextBoxHourPackageMaxYearMinutes.Value;
        configuration.HourPackageMaxYearMinutesNegative = (int)this.ASPxTextBoxHourPackageMaxYearMinutesNegative.Value;
        configuration.HourPackageYearTransitionMinutes = (int)this.ASPxTextBoxHourPackageYearTransitionMinutes.Value;
        configuration.HourPackageUseRoundValues = (bool)this.ASPxCheckBoxUseRoundValues.Value;
        configuration.HourPackageRoundLower = (bool)this.ASPxCheckBoxRoundLower.Value;
        configuration.HourPackageRoundHigher = (bool)this.ASPxCheckBoxRoundHigher.Value;
        configuration.HourPackageRoundUp = (bool)this.ASPxCheckBoxhourPackageRoundUp.Value;
        // A plain reference cast, so an empty combo stores null.
        configuration.HourPackageRoundMinutes = (string)this.ASPxComboBoxRoundMinutes.Value;
        configuration.HourPackageOnlyUnroundedTimeOfExtraHoursCounts = (bool)this.ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Value;
        configuration.HourPackageAutoDisapproveExtraHoursOnApprove = (bool)this.ASPxCheckBoxHourPackageAutoDisapproveExtraHoursOnApprove.Value;
        configuration.HourPackageNumberOfMinutesToAccumulateForEachExtraHours = this.ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value != null ? (int)(this.ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Value) : 0;
        configuration.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = this.Service<ITypeDomainService>().GetLstWeekDaysFromString(this.ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Value.ToString()).First(x => x.Text == this.ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Value.ToString()).Value;
        configuration.HourPackageSundayDifPercentage = (bool)this.ASPxCheckBoxSundayDiferent.Value;
        configuration.HourPackageSundayIsFullDay = (bool)this.ASPxCheckBoxSundayFullDay.Value;
        configuration.HourPackageSundayIsHalfDay = (bool)this.ASPxCheckBoxSundayHalfDay.Value;
        configuration.HourPackageSundayUseFixedValue = (bool)this.ASPxCheckBoxSundayFixedValue.Value;
        configuration.HourPackageSundayMinTimeToUseFixedValue = this.ASPxSpinEditSundayFixedValue.Value != null ? (int)(this.ASPxSpinEditSundayFixedValue.Value) : 0;
        configuration.HourPackageHolidayUseFixedValue = (bool)this.ASPxCheckBoxHolidayFullDay.Value;
        configuration.HourPackageHolidayFixedValue = this.ASPxSpinEditHourPackageHolidayFixedValue.Value != null ? (int)(this.ASPxSpinEditHourPackageHolidayFixedValue.Value) : 0;
        configuration.HourPackageHolidayMinTimeToUseFixedValue = this.ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Value != null ? (int)(this.ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Value) : 0;
        configuration.HourPackageFirstToExtraHours = this.ASPxSpinEditHourPackageFirstToExtraHours.Value != null ? (int)(this.ASPxSpinEditHourPackageFirstToExtraHours.Value) : 0;
        configuration.HourPackageFirstToPackageHours = this.ASPxSpinEditHourPackageFirstToPackageHours.Value != null ? (int)(this.ASPxSpinEditHourPackageFirstToPackageHours.Value) : 0;
        configuration.HourPackagePercent = this.ASPxSpinEditHoursPackagePercent.Value != null ? (int)(this.ASPxSpinEditHoursPackagePercent.Value) : 0;
        configuration.HourPackageFirstHourPercentage = this.ASPxSpinEditHourPackageFirstHourPercentage.Value != null ? (int)(this.ASPxSpinEditHourPackageFirstHourPercentage.Value) : 0;
        configuration.HourPackageSecondHourPercentage = this.ASPxSpinEditHourPackageSecondHourPercentage.Value != null ? (int)(this.ASPxSpinEditHourPackageSecondHourPercentage.Value) : 0;
        configuration.HourPackageThirdHourPercentage = this.ASPxSpinEditHourPackageThirdHourPercentage.Value != null ? (int)(this.ASPxSpinEditHourPackageThirdHourPercentage.Value) : 0;
        configuration.HourPackageSaturdayPercentage = this.ASPxSpinEditHourPackageSaturdayPercentage.Value != null ? (int)(this.ASPxSpinEditHourPackageSaturdayPercentage.Value) : 0;
        configuration.HourPackageSundayPercentage = this.ASPxSpinEditHourPackageSundayPercentage.Value != null ? (int)(this.ASPxSpinEditHourPackageSundayPercentage.Value) : 0;
        configuration.HourPackageHolidayPercentage = this.ASPxSpinEditHourPackageHolidayPercentage.Value != null ? (int)(this.ASPxSpinEditHourPackageHolidayPercentage.Value) : 0;

        #endregion

        #region absences

        configuration.AbsenceInNotFullWork = (bool)this.ASPxCheckBoxAbsenceInNotFullWork.Value;
        configuration.ToleranceAddAbsence = this.ASPxSpinEditToleranceAddAbsence.Value != null ? (int)(this.ASPxSpinEditToleranceAddAbsence.Value) : 0;
        configuration.DiscountAbsencesFromExpectedHours = (bool)this.ASPxCheckBoxDiscountAbsencesFromExpectedHours.Value;
        configuration.FaultInCaseOfLateEntryOrEarlyExit = (bool)this.ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Value;
        configuration.FaultInCaseOfLateEntryOrEarlyExitBreaks = (bool)this.ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Value;
        configuration.FaultInCaseOfMissingFixedSchedule = (bool)this.ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Value;
        configuration.ToleranceCountToLateEntry = (bool)this.ASPxCheckBoxToleranceCountToLateEntry.Value;
        configuration.ToleranceCountToEarlyExit = (bool)this.ASPxCheckBoxtoleranceCountToEarlyExit.Value;
        configuration.BreakCountToLateTime = (bool)this.ASPxCheckBoxBreakCountToLateTime.Value;
        configuration.AddAbsenceIfNoBreakMovements = (bool)this.ASPxCheckBoxaddAbsenceIfNoBreakMovements.Value;
        configuration.AddAbsenceIfBreakLongerThanDuration = (bool)this.ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration.Value;
        configuration.AddAbsencesAndExtraHoursInExemptSchedules = (bool)this.ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Value;
        configuration.MaxLate = this.ASPxSpinEditMaxLate.Value != null ? (int)(this.ASPxSpinEditMaxLate.Value) : 0;
        configuration.numberDaysToJustifyAbsences = this.ASPxSpinEditnumberDaysToJustifyAbsences.Value != null ? (int)(this.ASPxSpinEditnumberDaysToJustifyAbsences.Value) : 0;
        configuration.AbsenceInNotApprove = (bool)this.ASPxCheckBoxAbsenceInNotApprove.Value;
        configuration.AddMonthlyAbsence = (bool)this.ASPxCheckBoxAddMonthlyAbsence.Value;
        configuration.DoNotRegenerateSystemAbsencesAfterManualDeletion = (bool)this.ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion.Value;
        configuration.ShowLateEvenWithAbsences = (bool)this.ASPxCheckBoxShowLateEvenWithAbsences.Value;
        configuration.AlwaysDiscountLateTime = (bool)this.ASPxCheckBoxAlwaysDiscountLateTime.Value;

        #endregion

        #region vacations

        // Unlike the other spin edits, this one has no null fallback. It must hold a boxed double.
        configuration.NumberDays = (double)this.ASPxSpinEditNumberDays.Value;
        configuration.MinConsecutiveDays = this.ASPxSpinEditVacationsMinConsecutiveDays.Value != null ? (int)(this.ASPxSpinEditVacationsMinConsecutiveDays.Value) : 0;
        configuration.NumFuncMax = this.ASPxSpinEditNumFuncMax.Value != null ? (int)(this.ASPxSpinEditNumFuncMax.Value) : 0;
        configuration.MarkVacations = (bool)this.ASPxCheckBoxMarkVacations.Value;
        configuration.DeleteDay = (bool)this.ASPxCheckBoxDeleteDay.Value;
        configuration.AllowEmployeesMark = (bool)this.ASPxCheckBoxAllowEmployeesMark.Value;
        configuration.DontAllowCancelApprovedVacations = (bool)this.ASPxCheckBoxDontAllowCancelApprovedVacations.Value;
        // ToString on Value requires the text box to have a value.
        configuration.BreakStart = this.ASPxTextBoxBreakStart.Value.ToString();
        configuration.AlertsWhenMovements = (bool)this.ASPxCheckBoxAlertsWhenMovements.Value;
        configuration.ColorVacations = (string)this.ASPxComboBoxColorVacations.Value;
        configuration.TextColorVacations = (string)this.ASPxComboBoxTextColorVacations.Value;
        configuration.DifferentColorsWhenMovements = (bool)this.ASPxCheckBoxDifferentColorsWhenMovements.Value;
        configuration.BackColorVacationsWhenMovements = (string)this.ASPxComboBoxColorVacationsWhenMovements.Value;
        configuration.TextColorVacationsWhenMovements = (string)this.ASPxComboBoxTextColorVacationsWhenMovements.Value;
        configuration.OptionHalfDay = (bool)this.ASPxCheckBoxOptionHalfDay.Value;
        configuration.DismarkVacations = (bool)this.ASPxCheckBoxDismarkVacations.Value;
        configuration.defaultShowPopupsVacations = (bool)this.ASPxCheckBoxdefaultShowPopupsVacations.Value;

        #endregion

        #region mail

        configuration.SendServerEmails = this.ASPxTextBoxSendServerEmails.Text;
        configuration.PortSend = this.ASPxSpinEditPortSend.Value != null ? (int)(this.ASPxSpinEditPortSend.Value) : 0;
        configuration.UseSmtp = (bool)this.ASPxCheckBoxUseSmtp.Value;
        configuration.EmailsHtml = (bool)this.ASPxCheckBoxSendEmailsHtml.Value;
        configuration.SslSend = (bool)this.ASPxCheckBoxSslSend.Value;
        configuration.TimeSend = this.ASPxSpinEditTimeSend.Value != null ? (int)(this.ASPxSpinEditTimeSend.Value) : 0;
        configuration.SendCredentials = (bool)this.ASPxCheckBoxSendCredentials.Value;
        configuration.LoginSend = this.ASPxTextBoxLoginSend.Text;
        configuration.PasswordSend = this.ASPxTextBoxPassword.Text;
        configuration.EmailSend = this.ASPxTextBoxEmailSend.Text;
        configuration.NameSend = this.ASPxTextBoxNameSend.Text;

        #endregion

        #region mobile

        configuration.ShowBallonOnBlankSpaces = (bool)this.ASPxCheckBoxShowBallon.Value;
        configuration.NeedToBeInZoneForMovimentsBeAccepted = (bool)this.ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Value;
        configuration.UseLocalTime = (bool)this.ASPxCheckBoxUseLocalTime.Value;
        configuration.ShowDetailedInformationInOutMobileMovements = (bool)this.ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Value;
        configuration.IgnoreCoordinates = (bool)this.ASPxCheckBoxIgnoreCoordinates.Value;
        configuration.MobileAllowMultipleEmployee = (bool)this.ASPxCheckBoxAllowMultiSelect.Value;
        configuration.AllowSelectAllEmployeesInMobileMultipleMovements = (bool)this.ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Value;
        configuration.RequiredObservationOnMobile = (bool)this.ASPxCheckBoxrequiredObservationOnMobile.Value;
        configuration.AutomaticMovements = (bool)this.ASPxCheckBoxautomaticMovements.Value;
        configuration.AutomaticTaskMovements = (bool)this.ASPxCheckBoxAutomaticTaskMovements.Value;
        configuration.AutomaticMovementsInBackGround = (bool)this.ASPxCheckBoxautomaticMovementsInBackGround.Value;
        configuration.MinimumMetersToSendAutomaticMov = this.ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value != null ? (int)(this.ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value) : 0;
        configuration.MinimumSecondsToSendAutomaticMov = this.ASPxSpinEditminimumTimeCheckAutomaticMovements.Value != null ? (int)(this.ASPxSpinEditminimumTimeCheckAutomaticMovements.Value) : 0;
        configuration.AllowMobileTaskMovs = (bool)this.ASPxCheckBoxAllowTaskMode.Value;
        configuration.AllowMobileCanteenMovs = (bool)this.ASPxCheckBoxallowCanteenMode.Value;

        #endregion

        #region approvals

        configuration.ApprovalByLevels = (bool)this.ASPxCheckBoxApprovalByLevels.Value;
        configuration.ApprovalLevelUp = (bool)this.ASPxCheckBoxApprovalLevelUp.Value;
        configuration.NumberDaysToLevelUpApproval = this.ASPxSpinEditNumberDaysToLevelUpApproval.Value != null ? (int)(this.ASPxSpinEditNumberDaysToLevelUpApproval.Value) : 0;
        configuration.RequiredNumberOfApprovals = (bool)this.ASPxCheckBoxRequiredNumberOfApprovals.Value;
        configuration.NumberRequiredApprovals = this.ASPxSpinEditNumberRequiredApprovals.Value != null ? (int)(this.ASPxSpinEditNumberRequiredApprovals.Value) : 0;
        configuration.ApprovalVacationsRequired = (bool)this.ASPxCheckBoxApprovalVacationsRequired.Value;
        configuration.ApprovalByLevelsVacations = (bool)this.ASPxCheckBoxApprovalByLevelsVacations.Value;
        configuration.ApprovalOlderVacationsRequired = (bool)this.ASPxCheckBoxApprovalOlderVacationsRequired.Value;
        configuration.ApprovalAbsencesRequired = (bool)this.ASPxCheckBoxApprovalAbsencesRequired.Value;
        configuration.ApprovalByLevelsAbsences = (bool)this.ASPxCheckBoxApprovalByLevelsAbsences.Value;
        configuration.ApprovalMovimentsRequired = (bool)this.ASPxCheckBoxApprovalMovimentsRequired.Value;
        configuration.ApprovalByLevelsMoviments = (bool)this.ASPxCheckBoxApprovalByLevelsMoviments.Value;
        configuration.ApprovalExtraHoursRequired = (bool)this.ASPxCheckBoxApprovalExtraHoursRequired.Value;
        configuration.ApprovalByLevelsExtraHours = (bool)this.ASPxCheckBoxApprovalByLevelsExtraHours.Value;
        configuration.NeedApprovedBySuperior = (bool)this.ASPxCheckBoxNeedApprovedBySuperior.Value;
        configuration.AutomaticApproveSystemFaults = (bool)this.ASPxCheckBoxAutomaticApproveSystemFaults.Value;
        configuration.TaskManagementSectorsMovementsApproval = (bool)this.ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval.Value;
        configuration.MobileTaskManagementMovementsApproval = (bool)this.ASPxCheckBoxneedMobileTaskManagementMovementsApproval.Value;
        configuration.AutomaticallyApproveTaskManagementMovementsAfterXDays = this.ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value != null ? (int)(this.ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value) : 0;
        configuration.ApprovalNewEmployeesRequired = (bool)this.ASPxCheckBoxApprovalNewEmployeesRequired.Value;
        configuration.ApprovalEditEmployeesRequired = (bool)this.ASPxCheckBoxApprovalEditEmployeesRequired.Value;
        configuration.ApprovalDeleteEmployeesRequired = (bool)this.ASPxCheckBoxApprovalDeleteEmployeesRequired.Value;
        configuration.RequiredApprovalMovementsOutsideSchedule = (bool)this.ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Value;
        configuration.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = (bool)this.ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Value;

        #endregion

        #region reports

        configuration.Description = this.ASPxTextBoxDescription.Text;
        // The schedule is reloaded from its service by id so the entity reference is attached. An
        // empty combo clears the default schedule.
        configuration.DefaultSchedule = this.ASPxComboBoxDefaultSchedule.Value != null ? this.Service<IScheduleService>().GetById((int?)this.ASPxComboBoxDefaultSchedule.Value) : null;
        configuration.GmtTimeId = this.ASPxComboBoxGmtTime.Value?.ToString();
        configuration.ShowAbsencesColor = (bool)this.ASPxCheckBoxShowAbsencesColor.Value;
        configuration.ShowBlankSpacesInOddMovements = (bool)this.ASPxCheckBoxshowBlankSpacesInOddMovements.Value;
        configuration.BackColor = this.ASPxComboBoxColor.Text;
        configuration.TextColor = this.ASPxComboBoxTextColor.Text;
        configuration.BackColorHolidays = this.ASPxComboBoxCorFeriados.Text;
        configuration.TextColorHolidays = this.ASPxComboBoxTextoFeriados.Text;
        configuration.ExceptionsBackColor = this.ASPxComboBoxExceptionsBackColor.Text;
        configuration.ExceptionsTextColor = this.ASPxComboBoxExceptionsTextColor.Text;
        configuration.ApprovalsBackColor = this.ASPxComboBoxApprovalsBackColor.Text;
        configuration.ApprovalsTextColor = this.ASPxComboBoxApprovalsTextColor.Text;
        configuration.FirstDay = this.ASPxSpinEditFirstDay.Value != null ? (int)(this.ASPxSpinEditFirstDay.Value) : 0;
        configuration.NumberDaysToPass = this.ASPxSpinEditNumberDaysToPass.Value != null ? (int)(this.ASPxSpinEditNumberDaysToPass.Value) : 0;
        configuration.MovimentApplication = (bool)this.ASPxCheckBoxMovimentApplication.Value;
        configuration.DaysMov = this.ASPxSpinEditDaysMov.Value != null ? (int)(this.ASPxSpinEditDaysMov.Value) : 0;
        configuration.NeedTwoFactors = (bool)this.ASPxCheckBoxNeedTwoFactors.Value;
        configuration.MaxMinutes = this.ASPxSpinEditMaxMinutes.Value != null ? (int)(this.ASPxSpinEditMaxMinutes.Value) : 0;
        configuration.CodeAuth = (bool)this.ASPxCheckBoxCodeAuth.Value;
        configuration.CodeAuthSms = (bool)this.ASPxCheckBoxCodeAuthSms.Value;
        configuration.CustomReportHeaderText = this.ASPxMemocustomReportHeaderText.Text;
        configuration.RequiredMaterialRequestOptions = (bool)this.ASPxCheckBoxrequiredMaterialRequestOptions.Value;
        configuration.ShowEmployeesDepartmentInAllReports = (bool)this.ASPxCheckBoxshowEmployeesDepartmentInAllReports.Value;
        configuration.ShowRhNumberInsteadNumberOnReports = (bool)this.ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Value;
        configuration.ValidateEmployeeEnable = (bool)this.ASPxCheckBoxValidateEmployeeEnable.Value;
        configuration.ValidateEmployeeIdentityTicketDate = (bool)this.ASPxCheckBoxValidateEmployeeIdentityTicketDate.Value;
        configuration.ValidateEmployeeAptitudeExams = (bool)this.ASPxCheckBoxValidateEmployeeAptitudeExams.Value;
        configuration.ValidateEmployeeA1 = (bool)this.ASPxCheckBoxValidateEmployeeA1.Value;
        configuration.numberOfMonthsToKeepInEtiTasksIntegration = this.ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value != null ? (int)(this.ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value) : 0;
        // An empty date is stored as default(DateTime). The value goes through ToString and is
        // parsed back with the server's current culture.
        configuration.dateOfNextProofOfLife = this.ASPxDateEditdateOfNextProofOfLife.Value != null ? DateTime.Parse(this.ASPxDateEditdateOfNextProofOfLife.Value.ToString()) : new DateTime();

        #endregion

        #region dashboard

        configuration.BirthdayDash = (bool)this.ASPxCheckBoxBirthdayDash.Value;
        configuration.ThreeBirthday = (bool)this.ASPxCheckBoxThreeBirthday.Value;

        #endregion

        #region mobile access

        configuration.Regular = this.ASPxTextBoxRegular.Text;
        configuration.ShowBirthdayInformation = (bool)this.ASPxCheckBoxShowBirthdayInformation.Value;
        configuration.NoEditNone = (bool)this.ASPxCheckBoxNoEditNone.Value;
        configuration.DataNasc = (bool)this.ASPxCheckBoxDataNasc.Value;
        configuration.DataGenre = (bool)this.ASPxCheckDataGenre.Value;
        configuration.DataCivil = (bool)this.ASPxCheckBoxDataCivil.Value;
        configuration.DataIdentification = (bool)this.ASPxCheckBoxDataIdentification.Value;
        configuration.DataDataIdentification = (bool)this.ASPxCheckBoxDataDataIdentification.Value;
        configuration.CityIdentification = (bool)this.ASPxCheckBoxCityIdentification.Value;
        configuration.Nif = (bool)this.ASPxCheckBoxNif.Value;
        configuration.Security = (bool)this.ASPxCheckBoxSecurity.Value;
        configuration.Passport = (bool)this.ASPxCheckBoxPassport.Value;
        configuration.NumDependents = (bool)this.ASPxCheckBoxNumDependentes.Value;
        configuration.NumChilds = (bool)this.ASPxCheckBoxNumChilds.Value;
        configuration.Nationality = (bool)this.ASPxCheckBoxNationality.Value;
        configuration.Habilitations = (bool)this.ASPxCheckBoxHabilitations.Value;
        configuration.Nib = (bool)this.ASPxCheckBoxNib.Value;
        configuration.Address1 = (bool)this.ASPxCheckBoxAddress.Value;
        configuration.PostalCode = (bool)this.ASPxCheckBoxPostalCode.Value;
        configuration.City1 = (bool)this.ASPxCheckBoxCity.Value;
        configuration.PhonePersonal = (bool)this.ASPxCheckBoxPersonalPhone.Value;
        configuration.MobilePhone = (bool)this.ASPxCheckBoxMobilePhone.Value;
        configuration.EmailPersonal = (bool)this.ASPxCheckBoxPersonalEmail.Value;
        configuration.NameContact = (bool)this.ASPxCheckBoxEmergencyName.Value;
        configuration.Contact = (bool)this.ASPxCheckBoxEmergencyContact.Value;
        configuration.Contact1 = (bool)this.ASPxCheckBoxSecondEmergencyContact.Value;
        configuration.NameContact1 = (bool)this.ASPxCheckBoxSecondNameContact.Value;
        configuration.PortalShowWidgetMoviments = (bool)this.ASPxCheckBoxPortalShowWidgetMoviments.Value;
        configuration.PortalShowWidgetMonthResume = (bool)this.ASPxCheckBoxPortalShowWidgetMonthResume.Value;
        configuration.PortalShowWidgetWeekSchedule = (bool)this.ASPxCheckBoxPortalShowWidgetWeekSchedule.Value;
        configuration.PortalShowWidgetVacations = (bool)this.ASPxCheckBoxPortalShowWidgetVacations.Value;
        configuration.PortalShowWidgetOccupation = (bool)this.ASPxCheckBoxPortalShowWidgetOccupation.Value;
        configuration.PortalShowWidgetPerformance = (bool)this.ASPxCheckBoxPortalShowWidgetPerformance.Value;
        configuration.PortalShowWidgetBirthdays = (bool)this.ASPxCheckBoxPortalShowWidgetBirthdays.Value;
        configuration.PortalShowWidgetNews = (bool)this.ASPxCheckBoxPortalShowWidgetNews.Value;
        configuration.PortalShowWidgetAlerts = (bool)this.ASPxCheckBoxPortalShowWidgetAlerts.Value;
        configuration.PortalShowWidgetComms = (bool)this.ASPxCheckBoxPortalShowWidgetComms.Value;
        configuration.PortalShowWidgetMail = (bool)this.ASPxCheckBoxPortalShowWidgetMail.Value;
        configuration.PortalShowWidgetException = (bool)this.ASPxCheckBoxPortalShowWidgetExceptions.Value;
        configuration.PortalShowWidgetDevices = (bool)this.ASPxCheckBoxPortalShowWidgetDevices.Value;
        configuration.PortalShowWidgetAudit = (bool)this.ASPxCheckBoxPortalShowWidgetAudit.Value;
        configuration.PortalShowWidgetOccupationDevice = (bool)this.ASPxCheckBoxPortalShowWidgetOccupationDevice.Value;
        configuration.PortalShowWidgetOccupationContingent = (bool)this.ASPxCheckBoxPortalShowWidgetContingents.Value;
        configuration.PortalShowWidgetOccupationZone = (bool)this.ASPxCheckBoxPortalShowWidgetOccupationZones.Value;
        configuration.useMonitor = (bool)this.ASPxCheckBoxUseMonitor.Value;
        configuration.ipServer = this.ASPxTextBoxIpServer.Text;
        // ToString needs a non-null spin value. FillPage always puts at least "880" here.
        configuration.serverPort = this.ASPxSpinEditServerPort.Value.ToString();

        #endregion

        #region azure ad

        configuration.AzureAdEnabled = (bool)this.ASPxCheckBoxAzureAdEnabled.Value;
        configuration.AzureAdIdpLoginUrl = this.ASPxTextBoxAzureAdIdpLoginUrl.Text;
        configuration.AzureAdIdpEntityId = this.ASPxTextBoxAzureAdIdpEntityId.Text;
        configuration.AzureAdIdpLogoutUrl = this.ASPxTextBoxAzureAdIdpLogoutUrl.Text;
        configuration.AzureAdSpEntityId = this.ASPxTextBoxAzureAdSpEntityId.Text;

        // The certificate is replaced only when a file with non-zero length is uploaded. Otherwise
        // the stored certificate is kept.
        if(this.UploadControlCertificate.UploadedFiles.Length > 0 && this.UploadControlCertificate.UploadedFiles[0].ContentLength > 0)
        {
            var cert = configuration.AzureAdCertificateFile ?? new AzureAdCertificateFile();
            // FileInfoId is reset to 0 every time the uploaded bytes are assigned.
            cert.FileInfoId = 0;
            cert.FileData = this.UploadControlCertificate.UploadedFiles[0].FileBytes;
            cert.FileType = this.UploadControlCertificate.UploadedFiles[0].ContentType;
            cert.FileDescription = this.UploadControlCertificate.UploadedFiles[0].FileName;
            cert.FileSize = (Int32)this.UploadControlCertificate.UploadedFiles[0].ContentLength;
            cert.FileDate = DateTime.Now;
            configuration.AzureAdCertificateFile = cert;
        }

        #endregion

        #region zones and antipassback

        configuration.AllowAccessOnAbsences = (bool)this.ASPxCheckBoxAllowAccessOnAbsences.Value;
        configuration.AllowAccessOnHolidays = (bool)this.ASPxCheckBoxAllowAccessOnHolidays.Value;
        configuration.AllowAccessOnVacations = (bool)this.ASPxCheckBoxAllowAccessOnVacations.Value;
        configuration.NumberOfDaysToCalcCapacity = this.ASPxSpinEditNumberOfDaysToCalcCapacity.Value != null ? (int)(this.ASPxSpinEditNumberOfDaysToCalcCapacity.Value) : 0;
        configuration.MinIntervalVisitors = this.ASPxSpinEditMinIntervalVisitors.Value != null ? (int)(this.ASPxSpinEditMinIntervalVisitors.Value) : 0;
        configuration.MaxIntervalVisitors = this.ASPxSpinEditMaxIntervalVisitors.Value != null ? (int)(this.ASPxSpinEditMaxIntervalVisitors.Value) : 0;
        configuration.ToleranceEntry = (DateTime)this.ASPxTimeEditToleranceEntry.Value;
        configuration.ToleranceOut = (DateTime)this.ASPxTimeEditToleranceOut.Value;
        configuration.VisitorGroupsDefault = this.ASPxComboBoxDefaultVisitorGroups.Value != null ? this.Service<IVisitorGroupService>().GetById((int?)this.ASPxComboBoxDefaultVisitorGroups.Value) : null;
        configuration.IsOpenButtonsVisible = (bool)this.ASPxCheckBoxIsOpenButtonsVisible.Value;
        configuration.ShowNameInDashboardEmployees = (bool)this.ASPxCheckBoxShowNameInDashboardEmployees.Value;
        configuration.timeToAllowVisitorAccessMovements = this.ASPxSpinEditTimeToAllowVisitorAccessMovements.Value != null ? (int)(this.ASPxSpinEditTimeToAllowVisitorAccessMovements.Value) : 0;
        configuration.TimeInSecondsToRefreshCountPeopleDashboard = this.ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value != null ? (int)(this.ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value) : 0;
        configuration.DoNotDiscountInSameSchedule = (bool)this.ASPxCheckBoxDoNotDiscountInSameSchedule.Value;

        #endregion

        #region anti passback

        configuration.AntiPassbackEmployees = (bool)this.ASPxCheckBoxAntiPassbackEmployees.Value;
        configuration.IsAntiPassback = (bool)this.ASPxCheckBoxIsAntiPassback.Value;
        configuration.IsAntiPassbackReset = (bool)this.ASPxCheckBoxIsAntiPassbackReset.Value;
        configuration.AntiPassbackTime = (DateTime)this.ASPxTimeEditAntiPassbackTime.Value;

        #endregion

        #region vacations enhancement rule

        // Rows ticked in the vacation enhancement rule grid are the IDs to delete.
        List<object> itemsSelectedList = this.ASPxGridViewVacationsnhancementRule.GetSelectedFieldValues(this.ASPxGridViewVacationsnhancementRule.KeyFieldName).ToList();

        var lstNewItems = configuration.VacationsEnhancementRule.Where(x => x.ID == 0);
        foreach(var desc in lstNewItems)
        {
            if(desc is { ID: 0 })
            {
                desc.ID = 0;
                configuration.VacationsEnhancementRule.Add(desc);
            }
        }

        // Apagar os regimes que foram apagados
        List<VacationsEnhancementRule> lstToRemove = new List<VacationsEnhancementRule>();

        // Apagar as regimes marcadas para apagar
        foreach(VacationsEnhancementRule vacationsEnhancementRule in configuration.VacationsEnhancementRule)
            if(itemsSelectedList.IndexOf(vacationsEnhancementRule.ID) >= 0)
                lstToRemove.Add(vacationsEnhancementRule);

        // Removal runs in a separate loop over lstToRemove. Removing items while enumerating
        // configuration.VacationsEnhancementRule would invalidate that enumerator.
        foreach(var vacationsEnhancementRule in lstToRemove)
        {
            configuration.VacationsEnhancementRule.Remove(vacationsEnhancementRule);
            // The rule is taken out of the collection and also fully removed through its own
            // service.
            this.Service<IVacationsEnhancementRuleService>().FullRemove(vacationsEnhancementRule);
        }

        #endregion

        #region reasons

        // Rows ticked in the reasons grid are the ReasonJustify IDs to delete.
        List<object> itemsSelectedList1 = this.ASPxGridViewReasons.GetSelectedFieldValues(this.ASPxGridViewReasons.KeyFieldName).ToList();
        // Reasons are read from the reason service, not from configuration.Reasons. Only entries
        // with ID 0 from this list are added.
        List<ReasonJustify> lstReasons = this.Service<IReasonJustifyService>().GetAllToList().ToList();

        // Adicionar os novos regimes
        var lstNewItems1 = lstReasons.Where(wt => wt.ID == 0);
        foreach(var desc in lstNewItems1)
        {
            if(desc is { ID: 0 })
            {
                desc.ID = 0;
                configuration.Reasons.Add(desc);
            }
        }

        // Apagar os regimes que foram apagados
        List<ReasonJustify> lstToRemove1 = new List<ReasonJustify>();

        // Apagar as regimes marcadas para apagar
        foreach(ReasonJustify reasonJustify in configuration.Reasons)
            if(itemsSelectedList1.IndexOf(reasonJustify.ID) >= 0)
                lstToRemove1.Add(reasonJustify);

        // Same two-step removal as for the enhancement rules, so the Reasons collection is not
        // changed while it is being enumerated.
        foreach(var reasonJustify in lstToRemove1)
        {
            configuration.Reasons.Remove(reasonJustify);
            this.Service<IReasonJustifyService>().FullRemove(reasonJustify);
        }

        #endregion

        #region login AD - ACTIVE DIRECTORY

        configuration.LoginActiveDirectory = (bool)this.ASPxCheckBoxLoginAD.Value;
        configuration.ShowActiveDirectoryLoginPage = (bool)this.ASPxCheckBoxshowActiveDirectoryLoginPage.Value;
        configuration.domainNameForDefaultLogin = this.ASPxTextBoxdefaultDomainName.Text;
        configuration.NeedTwoFactors = (bool)this.ASPxCheckBoxNeedTwoFactors.Value;
        configuration.MaxMinutes = this.ASPxSpinEditMaxMinutes.Value != null ? (int)(this.ASPxSpinEditMaxMinutes.Value) : 0;
        configuration.CodeAuth = (bool)this.ASPxCheckBoxCodeAuth.Value;
        configuration.CodeAuthSms = (bool)this.ASPxCheckBoxCodeAuthSms.Value;

        #endregion

        #region company logo picture

        // The logo is replaced only when a file with non-zero length is uploaded. It is saved
        // through the company service before the configuration itself is saved.
        if(this.UploadControl.UploadedFiles.Length > 0 && this.UploadControl.UploadedFiles[0].ContentLength > 0)
        {
            if(configuration.Logo == null)
                configuration.Logo = new track.framework.entities.FileInfo();

            configuration.Logo.FileInfoId = 0;
            configuration.Logo.FileData = this.UploadControl.UploadedFiles[0].FileBytes;
            configuration.Logo.FileType = this.UploadControl.UploadedFiles[0].ContentType;
            configuration.Logo.FileDescription = this.UploadControl.UploadedFiles[0].FileName;
            configuration.Logo.FileSize = (Int32)this.UploadControl.UploadedFiles[0].ContentLength;
            configuration.Logo.FileDate = DateTime.Now;
            this.Service<ICompanyService>().SaveOrUpdate(configuration.Logo);
        }

        #endregion

        #region vacations

        // Persists every field set above, including the collections after adds and removals.
        this.Service<IConfigurationService>().SaveOrUpdate(configuration);

        //Gravar filtros do motivos
        FilterOrder filterOrderReasons = new FilterOrder();

        // The root, ALL and reasons-manager parameters identify which stored filter entry the grid
        // filter below is saved under.
        var paramsFilter = new List<FilterOrderParam>();
        paramsFilter.Add(new FilterOrderParam(track.domain.Constants.Root));
        paramsFilter.Add(new FilterOrderParam(track.domain.Labels.ALL));
        paramsFilter.Add(new FilterOrderParam(TrackGo.Domain.SecurityConsts.FunctionPageConsts.ReasonsPages.ReasonsManager));

        // Saves the reasons grid's current filter expression against the reason table so the
        // reasons page can restore it.
        filterOrderReasons.AddTree("Net", string.Empty, this.ASPxGridViewReasons.FilterExpression, this.Service<IReasonJustifyService>().GetTable(), paramsFilter.ToArray());
        this.Service<IFilterOrderService>().SetOrderFilter(filterOrderReasons, RouteTable.Routes.GetRouteData(new HttpContextWrapper(Context)));

        #endregion

        // Re-applies user-defined field columns to both grids using the collections as they are
        // after the save.
        UdfService.SetGridViewUdf(ASPxGridViewReasons, configuration.Reasons.ToList());
        UdfService.SetGridViewUdf(ASPxGridViewVacationsnhancementRule, configuration.VacationsEnhancementRule.ToList());

        // Clears the cached Configuration so later reads get the values just saved.
        framework.entities.domain.Utils.RefreshCache<time.track.entities.Configuration>();

        #region anniversary

        // Rebuilds the month's anniversary data. The birthday options saved above can change it.
        this.Service<IAnniversaryPageService>().GetAnniversaryMonth();

        #endregion

        // Refills every control from storage. The page then shows what was stored, including the
        // 880 and host-name defaults.
        this.FillPage();
    }

    /// <summary>
    /// Check if mail is correct
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">eventargs</param>
    protected void ASPxButtonTestSendEmail_Click(Object sender, EventArgs e)
    {
        // Same IsMobile() guard as the save button. Otherwise the test does nothing.
        if(!this.IsMobile())
            return;

        // A fresh entity that holds only the mail fields from the form, trimmed. The stored
        // configuration is not loaded.
        var configuration = new time.track.entities.Configuration();

        configuration.SendServerEmails = this.ASPxTextBoxSendServerEmails.Text.Trim();
        configuration.EmailSend = this.ASPxTextBoxEmailSend.Text.Trim();

        configuration.PortSend = this.ASPxSpinEditPortSend.Value != null ? (int)(this.ASPxSpinEditPortSend.Value) : 0;
        configuration.UseSmtp = (bool)this.ASPxCheckBoxUseSmtp.Value;
        configuration.EmailsHtml = (bool)this.ASPxCheckBoxSendEmailsHtml.Value;
        configuration.SslSend = (bool)this.ASPxCheckBoxSslSend.Value;
        configuration.TimeSend = this.ASPxSpinEditTimeSend.Value != null ? (int)(this.ASPxSpinEditTimeSend.Value) : 0;
        configuration.SendCredentials = (bool)this.ASPxCheckBoxSendCredentials.Value;
        configuration.LoginSend = this.ASPxTextBoxLoginSend.Text.Trim();
        configuration.PasswordSend = this.ASPxTextBoxPassword.Text.Trim();

        // A test mail goes to the test address through these mail fields (nothing is saved); whether
        // it was sent picks the message. It reaches the client as the cpMessageSave JS property on the button.
        if(track.infrastructure.notifications.EmailService.SendEmail(new track.infrastructure.notifications.SmtpConfig { Server = configuration.SendServerEmails, Port = configuration.PortSend,
            Ssl = configuration.SslSend, Relay = configuration.UseSmtp, UseCredentials = configuration.SendCredentials, Login = configuration.LoginSend, Password = configuration.PasswordSend,
            Email = configuration.EmailSend, Timeout = configuration.TimeSend, SendInHtml = configuration.EmailsHtml },
            track.resources.Resources.Localization.Resx.SendingTest, track.resources.Resources.Localization.Resx.EmailSentToTestSmtpSettings, this.ASPxTextBoxEmailTest.Text.Trim()))
            this.ASPxButtonTestSendEmail.JSProperties.Add("cpMessageSave", Common.Resources.Configuration.Configuration.EmailSetingsAreCorrect);
        else
            this.ASPxButtonTestSendEmail.JSProperties.Add("cpMessageSave", Common.Resources.Configuration.Configuration.EmailSetingsAreWrong);
    }
#endif
}
