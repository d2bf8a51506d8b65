/*
 * Loads the saved settings into the configuration page. Scalar settings come from ParametersDto,
 * and lookup lists come from GmtTimeDto, EmployeeDetails, AuxiliarTables and CrudService. Most
 * values are copied straight into DevExpress editors. The exceptions are the company logo, which
 * may be written from stored bytes into the pictures folder before its URL is shown; colour names,
 * which also paint each colour combo; minute counts, which are shown as H:MM text; and digit
 * strings, which become list box selections. Along with the controls, it sets page state kept on
 * the class: sessionPhotoPath, photoFileName and three lists loaded through CrudService. Apart
 * from the logo file, every value read from ParametersDto flows one way, from the parameters into
 * the controls.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.UI;
using System.IO;
using track.infrastructure.reporting;
using track.domain.Entities;
using track.application.Models;
using DevExpress.Web;
using track.application.Services;
using System.Drawing;
using track.application.Dtos.Helpers;
using track.infrastructure.logging;
using System.Runtime.InteropServices;
using System.Net.Mail;
using System.Configuration;
using System.Net.Http;
using track.resources.Resources;

	public partial class Configuration : BasePageExtended
	{

		/// <summary>
		/// Fills every control of the settings form from ParametersDto and the CRUD lists. Control
		/// names and parameter names often differ, so each pairing here is the only link between a
		/// control and the setting it shows and edits. The helper calls at the end run after all
		/// values are in place.
		/// </summary>
		void loadData()
		{
			// The data is bound before Value is set, so the stored value can match an item in the
			// list.
			ASPxComboBoxGmtTime.DataSource = GmtTimeDto.GetData();
			ASPxComboBoxGmtTime.DataBind();
			ASPxComboBoxGmtTime.Value = ParametersDto.GmtTime;

			// Any failure while resolving the logo is logged and swallowed, so the rest of the
			// form still loads.
			try
			{ 
				// The built-in default file names, or a missing or empty stored image, all mean
				// there is no custom logo. In those cases the page shows the bundled report logo
				// and records its name, so the photo state is never left empty.
				if (ParametersDto.CompanyLogo == "logo_timetrack.png" || ParametersDto.CompanyLogo == "report_logo.jpg" || ParametersDto.CompanyLogoBytes == null || ParametersDto.CompanyLogoBytes.Length == 0)
				{
					// This is a relative URL to the bundled image. It is not written to disk.
					sessionPhotoPath = "../Content/Images/report_logo.jpg";
					// Both pieces of page state are filled in this branch too, so the default case
					// leaves the same two fields set as the custom-logo case does.
					photoFileName = "report_logo.jpg";
					ASPxImagePhoto.ImageUrl = sessionPhotoPath;
				}
				else
				{
					// The stored CompanyLogo name serves as the file name on disk and as the last
					// segment of the image URL, so this one name ties the written file to the URL
					// that serves it.
					photoFileName = ParametersDto.CompanyLogo;
					// Path.Combine inserts the directory separator between PicturesPath and the
					// name itself. The URL is built by plain concatenation, so PicturesUrl has to
					// end with its own slash for the two to point at the same file.
					String filePath = Path.Combine(TimeTrackLogic.PicturesPath, photoFileName);
					// The disk path and the browser URL are built from two different roots:
					// PicturesPath for the file and PicturesUrl for the image source.
					sessionPhotoPath = TimeTrackLogic.PicturesUrl + photoFileName;
					// The inner try keeps a failed write away from the outer catch. If the outer
					// catch handled it, the ImageUrl assignment after this block would be skipped.
					try 
					{ 
						// The custom logo is kept as bytes in the parameters. It is only written
						// to the pictures folder when the file is not there yet, so the URL below
						// can resolve without rewriting the file on every load. The length check
						// repeats the guard above because the file write depends on it.
						if (!File.Exists(filePath) && ParametersDto.CompanyLogoBytes != null && ParametersDto.CompanyLogoBytes.Length > 0) 
						{ 
							// Because the Exists check guards this call, it only creates the file.
							// An existing file with that name is left as it is, even if its bytes
							// differ from the stored ones. If the pictures folder itself is
							// missing, the write throws and the general catch below logs it.
							File.WriteAllBytes(filePath, ParametersDto.CompanyLogoBytes); 
						} 
					} 
					catch (ExternalException ex) 
					{ 
						// The GDI+ case must be caught before the general Exception. C# rejects a
						// catch clause that follows one for a more general type. A failed write is
						// only logged, and the image URL is still set below.
						AppLog.Log.Error("Error saving image file (GDI+): " + filePath, ex); 
					} 
					catch (Exception ex) 
					{ 
						AppLog.Log.Error("Unexpected error while saving image file.", ex); 
					}

					// This runs whether the write succeeded, failed or was skipped because the
					// file was already there.
					ASPxImagePhoto.ImageUrl = sessionPhotoPath;
				}
			}
			catch(Exception ex)
			{
				// Reaching this handler leaves sessionPhotoPath, photoFileName and the image URL
				// as they were when the exception occurred, and loading carries on with the text
				// fields.
				AppLog.Log.Error("Error getting company photo", ex);
			}

			// The company contact fields are copied as plain text with no trimming, formatting or
			// validation here. The user sees and edits whatever strings are stored.
			ASPxTextBoxCompanyName.Text = ParametersDto.CompanyName;
			ASPxTextBoxNIF.Text = ParametersDto.CompanyNIF;
			ASPxTextBoxAddress.Text = ParametersDto.CompanyAddress;
			ASPxTextBoxPostalCode.Text = ParametersDto.CompanyZipCode;
			ASPxTextBoxCity.Text = ParametersDto.CompanyCity;
			ASPxTextBoxCountry.Text = ParametersDto.CompanyCountry;
			ASPxTextBoxEmail.Text = ParametersDto.CompanyEmail;
			ASPxTextBoxPhone.Text = ParametersDto.CompanyPhone;
			ASPxTextBoxFax.Text = ParametersDto.CompanyFax;
			// ValueField and TextField are set before DataBind, so the stored profile id selects
			// by IdProfile and the item shows its Name.
			ASPxComboBoxDefaultSchedule.ValueField = "IdProfile";
			ASPxComboBoxDefaultSchedule.TextField = "Name";
			// The schedule list comes from EmployeeDetails rather than from ParametersDto. Only
			// the chosen profile id is kept in the parameters.
			ASPxComboBoxDefaultSchedule.DataSource = EmployeeDetails.ProfileEnabledList;
			ASPxComboBoxDefaultSchedule.DataBind();
			ASPxComboBoxDefaultSchedule.Value = ParametersDto.DefaultSchedule;

			// Selection is by IdGroups, with Name as the visible text.
			ASPxComboBoxDefaultVisitorGroups.ValueField = "IdGroups";
			ASPxComboBoxDefaultVisitorGroups.TextField = "Name";
			// The group list comes from AuxiliarTables. Only the IdGroups of the chosen group is
			// kept in DefaultVisitorGroups.
			ASPxComboBoxDefaultVisitorGroups.DataSource = AuxiliarTables.Groups;
			ASPxComboBoxDefaultVisitorGroups.DataBind();
			ASPxComboBoxDefaultVisitorGroups.Value = ParametersDto.DefaultVisitorGroups;

			ASPxCheckBoxAutomaticOutOnDayEnd.Checked = ParametersDto.AutomaticOutOnDayEnd;
			ASPxCheckBoxIgnoreHolidays.Checked = ParametersDto.IgnoreHolidays;

			ASPxCheckBoxHiddeExtraHours.Checked = ParametersDto.HiddeExtraHoursOnDayWithSchedule;
			// These three spin edits take the parameter as a number through Value, with no
			// conversion to text.
			ASPxSpinEditTimeBetweenMovs.Value = ParametersDto.TimeBetweenMovs;
			ASPxSpinEditHoursToGetNextDayMovements.Value = ParametersDto.HoursToGetNextDayMovements;
			ASPxSpinEditMinTimeForExtraHours.Value = ParametersDto.MinTimeForExtraHours;
			ASPxCheckBoxAlwaysDiscountLateTime.Checked = ParametersDto.AlwaysDiscountLateTime;
			// The start and end of the night extra-hours window are DateTime values and go into
			// the time editors without conversion.
			ASPxTimeEditStartNightExtraHours.DateTime = ParametersDto.ExtraHourNightShift;
			ASPxTimeEditEndNightExtraHours.DateTime = ParametersDto.ExtraHourNightShiftEnd;
			// Some spin edits are filled through Text with ToString rather than through Value. The
			// editor then parses the text itself.
			ASPxSpinEditTimeToCheckOnStart.Text = ParametersDto.TimeToCheckOnStart.ToString();
			ASPxCheckBoxRoundParamExtraHours.Checked = ParametersDto.RoundParamExtraHours;
			ASPxCheckBoxRoundExtraHoursPeriod.Checked = ParametersDto.RoundExtraHoursPeriod;
			ASPxCheckBoxRoundExtraHoursPeriodUp.Checked = ParametersDto.RoundExtraHoursPeriodUp;
			// Server address and port form a pair: the address is free text and the port a spin
			// value. Neither is checked for validity here.
			ASPxTextBoxIpServer.Text = ParametersDto.IpServer;
			ASPxSpinEditServerPort.Value = ParametersDto.ServerPort;
			ASPxCheckBoxAutoAnaliseMovs.Checked = ParametersDto.AutomaticAnalyseMovs;
			// This box is named ExtraTime3030 but shows RoundExtraHours, so searching for the
			// parameter name will not lead to this control by its name.
			ASPxCheckBoxExtraTime3030.Checked = ParametersDto.RoundExtraHours;
			ASPxCheckBoxMovsOnInit.Checked = ParametersDto.CheckMovsOnInit;
			ASPxCheckBoxAutomaticRecalc.Checked = ParametersDto.AutomaticRecalcData;
			ASPxCheckBoxExtraHoursDiscountTolerancePeriod.Checked = ParametersDto.ExtraHoursDiscountTolerancePeriod;
			ASPxCheckBoxAbsenceInNotFullWork.Checked = ParametersDto.AbsenceInNotFullWork;
			ASPxCheckBoxIgnoreExtraHours.Checked = ParametersDto.IgnoreExtraHours;
			ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExit.Checked = ParametersDto.FaultInCaseOfLateEntryOrEarlyExit;
			ASPxCheckBoxFaultInCaseOfLateEntryOrEarlyExitBreaks.Checked = ParametersDto.FaultInCaseOfLateEntryOrEarlyExitBreaks;
			ASPxCheckBoxToleranceCountToLateEntry.Checked = ParametersDto.ToleranceCountToLateEntry;
			ASPxCheckBoxtoleranceCountToEarlyExit.Checked = ParametersDto.ToleranceCountToEarlyExit;

			ASPxCheckBoxBreakCountToLateTime.Checked = ParametersDto.BreakCountToLateTime;

			ASPxCheckBoxAllDaysInReports.Checked = ParametersDto.AllDaysInReports;
			ASPxCheckBoxDiscountOneHourDinnerAfter20h.Checked = ParametersDto.DiscountOneHourDinnerAfter20h;
			ASPxCheckBoxDiscountAbsencesFromExpectedHours.Checked = ParametersDto.DiscountAbsencesFromExpectedHours;

			// MaxLateMonth goes into a spin edit named MaxLate. Like the other Text assignments,
			// it arrives as the string from ToString.
			ASPxSpinEditMaxLate.Text = ParametersDto.MaxLateMonth.ToString();
			ASPxCheckBoxShowAbsencesColor.Checked = ParametersDto.ShowAbsencesColor;
			ASPxCheckBoxshowBlankSpacesInOddMovements.Checked = ParametersDto.ShowBlankSpacesInOddMovements;
			ASPxCheckBoxNeedApprovedBySuperior.Checked = ParametersDto.NeedApprovedBySuperior;
			ASPxCheckBoxFaultInCaseOfMissingFixedSchedule.Checked = ParametersDto.FaultInCaseOfMissingFixedSchedule;
			// The extra-hours limits cover work days (maximum and minimum), non-work days, week,
			// month and year. Each is copied to its own spin edit, with no check that the shorter
			// periods fit inside the longer ones.
			ASPxSpinEditMaxExtraHoursWorkDays.Value = ParametersDto.MaxExtraHoursWorkDays;
			ASPxSpinEditMinExtraHoursWorkDays.Value = ParametersDto.MinExtraHoursWorkDays;
			ASPxSpinEditMaxExtraHoursNotWorkDays.Value = ParametersDto.MaxExtraHoursNotWorkDays;
			ASPxSpinEditMaxExtraHoursWeek.Value = ParametersDto.MaxExtraHoursWeek;
			ASPxSpinEditMaxExtraHoursMonth.Value = ParametersDto.MaxExtraHoursMonth;
			ASPxSpinEditMaxExtraHoursYear.Value = ParametersDto.MaxExtraHoursYear;
			// The cut-off before which extra hours are not counted is a DateTime shown in a time
			// editor.
			ASPxTimeEditDoNotCountExtraHoursBefore.DateTime = ParametersDto.DoNotCountExtraHoursBefore;
			ASPxCheckBoxExtraHoursSundayFullTime.Checked = ParametersDto.ExtraHoursSundayFullTime;
			// The general approval-by-levels switch comes first. One box follows for each request
			// kind it covers: vacations, absences and movements here, with the extra-hours one set
			// further down.
			ASPxCheckBoxApprovalByLevels.Checked = ParametersDto.ApprovalByLevels;
			ASPxCheckBoxApprovalByLevelsVacations.Checked = ParametersDto.ApprovalByLevelsVacations;
			ASPxCheckBoxApprovalByLevelsAbsences.Checked = ParametersDto.ApprovalByLevelsAbsences;

			ASPxCheckBoxApprovalByLevelsMoviments.Checked = ParametersDto.ApprovalByLevelsMoviments;
			// The editor named NumberDaysToLevelUpApproval holds NumberDaysRaiseApprovalLevel. The
			// one named NumberRequiredApprovals, two lines down, holds NumberOfApprovals. Both are
			// passed as text.
			ASPxSpinEditNumberDaysToLevelUpApproval.Text = ParametersDto.NumberDaysRaiseApprovalLevel.ToString();
			ASPxCheckBoxRequiredNumberOfApprovals.Checked = ParametersDto.RequiredNumberOfApprovals;
			ASPxSpinEditNumberRequiredApprovals.Text = ParametersDto.NumberOfApprovals.ToString();
			// There is one required-approval checkbox per request type: vacations, absences,
			// movements, then extra hours and the three employee record actions (new, edit and
			// delete).
			ASPxCheckBoxApprovalVacationsRequired.Checked = ParametersDto.ApprovalVacationsRequired;
			ASPxCheckBoxApprovalAbsencesRequired.Checked = ParametersDto.ApprovalAbsencesRequired;
			ASPxCheckBoxApprovalMovimentsRequired.Checked = ParametersDto.ApprovalMovimentsRequired;

			ASPxCheckBoxApprovalExtraHoursRequired.Checked = ParametersDto.ApprovalExtraHoursRequired;

			ASPxCheckBoxApprovalNewEmployeesRequired.Checked = ParametersDto.ApprovalNewEmployeesRequired;
			ASPxCheckBoxApprovalEditEmployeesRequired.Checked = ParametersDto.ApprovalEditEmployeesRequired;
			ASPxCheckBoxApprovalDeleteEmployeesRequired.Checked = ParametersDto.ApprovalDeleteEmployeesRequired;
			ASPxSpinEditTimeBetweenAccessMovs.Text = ParametersDto.TimeBetweenAccessMovs.ToString();
			ASPxCheckBoxAutomaticApproveSystemFaults.Checked = ParametersDto.AutomaticApproveSystemFaults;

			ASPxCheckBoxWorkHoursOnlyInScheduleTime.Checked = ParametersDto.WorkHoursOnlyInScheduleTime;
			ASPxCheckBoxApprovalLevelUp.Checked = ParametersDto.ApprovalLevelUp;
			ASPxCheckBoxAbsenceInNotApprove.Checked = ParametersDto.AbsenceInNotApprove;
			ASPxCheckBoxAccessTimeMovimentWithWorkCode.Checked = ParametersDto.AccessTimeMovimentWithWorkCode;
			// TimeIgnoreTaskMovs also arrives as text through ToString.
			ASPxSpinEditTimeIgnoreTaskMovs.Text = ParametersDto.TimeIgnoreTaskMovs.ToString();
			ASPxCheckBoxAutomaticCloseTask.Checked = ParametersDto.AutomaticCloseTask;

			ASPxCheckBoxFullEffectiveHours.Checked = ParametersDto.FullEffectiveHours;

			ASPxCheckBoxIgnoreMovimentsDateGreaterThanToday.Checked = ParametersDto.IgnoreMovimentsDateGreaterThanToday;

			ASPxCheckBoxIgnoreSecondsOfMovements.Checked = ParametersDto.IgnoreSecondsOfMovements;

			ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked = ParametersDto.NeedToBeInZoneForMovimentsBeAccepted;
			// The login and integration switches are only copied here. loadData itself does not
			// branch on any of them.
			ASPxCheckBoxLoginAD.Checked = ParametersDto.LoginAD;
			ASPxCheckBoxSendToCloud.Checked = ParametersDto.SendToCloud;
			ASPxCheckBoxUseMonitor.Checked = ParametersDto.UseMonitor;

			ASPxCheckBoxTypologyExtraHoursOnlyOnDaysWithoutSchedule.Checked = ParametersDto.TypologyExtraHoursOnlyOnDaysWithoutSchedule;
			ASPxCheckBoxAddMonthlyAbsence.Checked = ParametersDto.AddMonthlyAbsence;
			ASPxCheckBoxDoNotRegenerateSystemAbsencesAfterManualDeletion.Checked = ParametersDto.DoNotRegenerateSystemAbsencesAfterManualDeletion;
			ASPxCheckBoxShowLateEvenWithAbsences.Checked = ParametersDto.ShowLateEvenWithAbsences;
			// The box named MovimentsAssiduity shows TimeMovementsClassifiedWithWorkCode. This is
			// another pairing where the control name gives no hint of the parameter.
			ASPxCheckBoxMovimentsAssiduity.Checked = ParametersDto.TimeMovementsClassifiedWithWorkCode;

			// ToleranceAddAbsence holds MaxAbsencesWorkDays, passed as a number through Value.
			ASPxSpinEditToleranceAddAbsence.Value = ParametersDto.MaxAbsencesWorkDays;

			// The description used for days without a schedule is free text, copied as stored.
			ASPxTextBoxDescription.Text = ParametersDto.DescriptionToAppearInDaysWithoutSchedule;

			//Movements
			ASPxCheckBoxMovimentApplication.Checked = ParametersDto.MovimentsDashboardShowOnlyLastMov;
			ASPxSpinEditDaysMov.Value = ParametersDto.MovimentsDashBoardNumberDays;
			// StartDayOfPeriod and NumberOfDaysToChangePeriod are two separate spin values.
			// Nothing here checks them against each other or against the length of a month.
			ASPxSpinEditFirstDay.Value = ParametersDto.StartDayOfPeriod;
			ASPxSpinEditNumberDaysToPass.Value = ParametersDto.NumberOfDaysToChangePeriod;
			//Email
			ASPxTextBoxSendServerEmails.Text = ParametersDto.SmtpServer;
			ASPxSpinEditPortSend.Value = ParametersDto.SmtpPort;
			ASPxCheckBoxUseSmtp.Checked = ParametersDto.SmtpRelay;
			ASPxCheckBoxSendEmailsHtml.Checked = ParametersDto.SendEmailsInHtml;
			ASPxCheckBoxSslSend.Checked = ParametersDto.SmtpSsl;
			// SmtpUseCredentials is loaded separately from the login and password fields. Those
			// fields are filled whether or not this box is checked.
			ASPxCheckBoxSendCredentials.Checked = ParametersDto.SmtpUseCredentials;
			ASPxTextBoxLoginSend.Text = ParametersDto.SmtpLogin;
			// The stored SMTP password is loaded into the form text box.
			ASPxTextBoxPassword.Text = ParametersDto.SmtpPassword;
			ASPxSpinEditTimeSend.Value = ParametersDto.SmtpTimeout;
			ASPxTextBoxEmailSend.Text = ParametersDto.SmtpEmail;
			ASPxTextBoxNameSend.Text = ParametersDto.SmtpName;
			// Need2FA, the minutes value and the two delivery checkboxes (email and SMS) all hold
			// their stored values before EnableDisable2FA is called further down.
			ASPxCheckBoxNeedTwoFactors.Checked = ParametersDto.Need2FA;
			// Number of minutes for the two-factor code, as stored.
			ASPxSpinEditMaxMinutes.Value = ParametersDto.NumberMinutes2FA;
			ASPxCheckBoxCodeAuth.Checked = ParametersDto.Send2FAByEmail;
			ASPxCheckBoxCodeAuthSms.Checked = ParametersDto.Send2FABySMS;


			//Portal
			ASPxSpinEditNumFuncMax.Value = ParametersDto.LimitDepartmentVacations;
			// The password pattern is shown as raw text. It is not compiled or tested here, so an
			// invalid regular expression still loads.
			ASPxTextBoxRegular.Text = ParametersDto.PortalPasswordRegex;
			ASPxCheckBoxPortalDemo.Checked = ParametersDto.PortalUseDemo;
			// ExtraHoursAssiduity holds PortalHideExtraHours. The next boxes hold the half-day
			// vacation, vacation unmarking and birthday display flags.
			ASPxCheckBoxExtraHoursAssiduity.Checked = ParametersDto.PortalHideExtraHours;
			ASPxCheckBoxOptionHalfDay.Checked = ParametersDto.PortalHalfDayVacations;
			ASPxCheckBoxDismarkVacations.Checked = ParametersDto.PortalUnmarkVacations;
			ASPxCheckBoxBirthdayDash.Checked = ParametersDto.PortalShowBirthdays;
			ASPxCheckBoxThreeBirthday.Checked = ParametersDto.PortalShow3NamesBirthday;
			// NoEditNone holds PortalOnlyViewPersonalData. From the next line to the emergency
			// contacts, each checkbox holds one of the Portal…AutomaticApprove flags, one per
			// personal-data field.
			ASPxCheckBoxNoEditNone.Checked = ParametersDto.PortalOnlyViewPersonalData;
			ASPxCheckBoxDataNasc.Checked = ParametersDto.PortalDateBirthAutomaticApprove;
			ASPxCheckDataGenre.Checked = ParametersDto.PortalGenderAutomaticApprove;
			ASPxCheckBoxDataCivil.Checked = ParametersDto.PortalMaritalStatusAutomaticApprove;
			ASPxCheckBoxDataIdentification.Checked = ParametersDto.PortalIdentityTicketAutomaticApprove;
			ASPxCheckBoxDataDataIdentification.Checked = ParametersDto.PortalIdentityTicketDateAutomaticApprove;
			ASPxCheckBoxCityIdentification.Checked = ParametersDto.PortalIdentityTicketCityAutomaticApprove;
			ASPxCheckBoxNif.Checked = ParametersDto.PortalFiscalNumberAutomaticApprove;
			ASPxCheckBoxSecurity.Checked = ParametersDto.PortalSocialSecurityAutomaticApprove;
			ASPxCheckBoxPassport.Checked = ParametersDto.PortalPassportNumberAutomaticApprove;
			ASPxCheckBoxNumDependentes.Checked = ParametersDto.PortalDependenceNumberAutomaticApprove;
			ASPxCheckBoxNumChilds.Checked = ParametersDto.PortalNumberOfChildsAutomaticApprove;
			ASPxCheckBoxNationality.Checked = ParametersDto.PortalNationalityAutomaticApprove;
			ASPxCheckBoxHabilitations.Checked = ParametersDto.PortalAcademicDegreeAutomaticApprove;
			ASPxCheckBoxNib.Checked = ParametersDto.PortalNibAutomaticApprove;
			ASPxCheckBoxAddress.Checked = ParametersDto.PortalAddressAutomaticApprove;
			ASPxCheckBoxPostalCode.Checked = ParametersDto.PortalPostalCodeAutomaticApprove;
			ASPxCheckBoxCity.Checked = ParametersDto.PortalCityAutomaticApprove;
			ASPxCheckBoxPersonalPhone.Checked = ParametersDto.PortalPersonalHousePhoneAutomaticApprove;
			ASPxCheckBoxMobilePhone.Checked = ParametersDto.PortalPersonalMobilePhoneAutomaticApprove;
			ASPxCheckBoxPersonalEmail.Checked = ParametersDto.PortalPersonalEmailAutomaticApprove;
			ASPxCheckBoxEmergencyName.Checked = ParametersDto.PortalEmergencyName1AutomaticApprove;
			ASPxCheckBoxEmergencyContact.Checked = ParametersDto.PortalEmergencyPhone1AutomaticApprove;
			// The order swaps here: SecondEmergencyContact holds the second phone and
			// SecondNameContact the second name, while the first pair lists the name before the
			// phone.
			ASPxCheckBoxSecondEmergencyContact.Checked = ParametersDto.PortalEmergencyPhone2AutomaticApprove;
			ASPxCheckBoxSecondNameContact.Checked = ParametersDto.PortalEmergencyName2AutomaticApprove;
			// ShowBallon holds PortalShowInfoHumanResources.
			ASPxCheckBoxShowBallon.Checked = ParametersDto.PortalShowInfoHumanResources;


			//Widgets in Portal
			//Kpi
			// Independentes do Kpi
			ASPxCheckBoxPortalShowWidgetAlerts.Checked = ParametersDto.PortalShowWidgetAlerts;
			ASPxCheckBoxPortalShowWidgetNews.Checked = ParametersDto.PortalShowWidgetNews;
			ASPxCheckBoxPortalShowWidgetMoviments.Checked = ParametersDto.PortalShowWidgetMoviments;
			ASPxCheckBoxPortalShowWidgetOccupation.Checked = ParametersDto.PortalShowWidgetOccupation;
			ASPxCheckBoxPortalShowWidgetContingents.Checked = ParametersDto.PortalShowWidgetContingents;
			ASPxCheckBoxPortalShowWidgetDevices.Checked = ParametersDto.PortalShowWidgetDevices;
			ASPxCheckBoxPortalShowWidgetMail.Checked = ParametersDto.PortalShowWidgetMail;
			ASPxCheckBoxPortalShowWidgetAudit.Checked = ParametersDto.PortalShowWidgetAudit;
			ASPxCheckBoxPortalShowWidgetComms.Checked = ParametersDto.PortalShowWidgetComms;
			ASPxCheckBoxPortalShowWidgetOccupationDevice.Checked = ParametersDto.PortalShowWidgetOccupationDevice;
			ASPxCheckBoxPortalShowWidgetExceptions.Checked = ParametersDto.PortalShowWidgetExceptions;
			ASPxCheckBoxPortalShowWidgetOccupationZones.Checked = ParametersDto.PortalShowWidgetOccupationZones;
			// Dependentes do Kpi
			ASPxCheckBoxPortalShowWidgetMonthResume.Checked = ParametersDto.PortalShowWidgetMonthResume;
			ASPxCheckBoxPortalShowWidgetVacations.Checked = ParametersDto.PortalShowWidgetVacations;
			ASPxCheckBoxPortalShowWidgetWeekSchedule.Checked = ParametersDto.PortalShowWidgetWeekSchedule;
			ASPxCheckBoxPortalShowWidgetPerformance.Checked = ParametersDto.PortalShowWidgetPerformance;
			ASPxCheckBoxPortalShowWidgetBirthdays.Checked = ParametersDto.PortalShowWidgetBirthdays;



			//END Portal




			ASPxCheckBoxApprovalOlderVacationsRequired.Checked = ParametersDto.ApprovalOlderVacationsRequired;
			ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked = ParametersDto.RequiredApprovalMovementsOutsideSchedule;
			ASPxCheckBoxAutomaticStartAssiduity.Checked = ParametersDto.AutomaticStartAssiduity;

			// One box per day kind, Sunday, Saturday and holidays, for the same extra-hours rule.
			ASPxCheckBoxExtraHoursOnSundayGoesNormal.Checked = ParametersDto.ExtraHoursOnSundayGoesNormal;
			ASPxCheckBoxExtraHoursOnSaturdayGoesNormal.Checked = ParametersDto.ExtraHoursOnSaturdayGoesNormal;
			ASPxCheckBoxExtraHoursOnHolidaysGoesNormal.Checked = ParametersDto.ExtraHoursOnHolidaysGoesNormal;

			//Colors
			ASPxComboBoxColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxColor.DataBind();

			ASPxComboBoxTextColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxTextColor.DataBind();

			ASPxComboBoxCorFeriados.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxCorFeriados.DataBind();

			ASPxComboBoxTextoFeriados.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxTextoFeriados.DataBind();

			ASPxComboBoxExceptionsBackColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxExceptionsBackColor.DataBind();

			ASPxComboBoxExceptionsTextColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxExceptionsTextColor.DataBind();

			ASPxComboBoxApprovalsBackColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxApprovalsBackColor.DataBind();

			ASPxComboBoxApprovalsTextColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxApprovalsTextColor.DataBind();

			ASPxComboBoxColorVacations.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxColorVacations.DataBind();

			ASPxComboBoxTextColor.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxTextColor.DataBind();

			ASPxComboBoxColorVacationsWhenMovements.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxColorVacationsWhenMovements.DataBind();

			ASPxComboBoxTextColorVacations.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxTextColorVacations.DataBind();

			ASPxComboBoxTextColorVacationsWhenMovements.DataSource = EmployeeDetails.ColorsList;
			ASPxComboBoxTextColorVacationsWhenMovements.DataBind();



			// A DBNull value falls back to a named default colour. The combo's own background
			// shows the colour itself. The combo value uses the "LightGray" spelling so it lines
			// up with that spelling in the colour list, while the background is built from the
			// unreplaced string.
			String backColor = Convert.IsDBNull(ParametersDto.WeekendsBackColor) ? "DarkGray" : Convert.ToString(ParametersDto.WeekendsBackColor);
			// FromHtml accepts either a colour name or a hex form. For example, DarkGray gives
			// that named colour and #FF0000 gives pure red.
			Color convertedback = ColorTranslator.FromHtml(backColor);
			ASPxComboBoxColor.BackColor = convertedback;
			// Replace is case-sensitive: LightGrey becomes LightGray, while lightgrey or LIGHTGREY
			// pass through unchanged.
			ASPxComboBoxColor.Value = backColor.Replace("LightGrey", "LightGray");

			// The weekend text colour falls back to Black. Its preview is painted as the combo's
			// background, not as its text.
			String textColor = Convert.IsDBNull(ParametersDto.WeekendsTextColor) ? "Black" : Convert.ToString(ParametersDto.WeekendsTextColor);
			Color convertedText = ColorTranslator.FromHtml(textColor);
			ASPxComboBoxTextColor.BackColor = convertedText;
			ASPxComboBoxTextColor.Value = textColor.Replace("LightGrey", "LightGray");

			// Holidays default to LightGray when the value is DBNull. Otherwise this follows the
			// same pattern as the weekend colours.
			backColor = Convert.IsDBNull(ParametersDto.HolidaysBackColor) ? "LightGray" : Convert.ToString(ParametersDto.HolidaysBackColor);
			convertedback = ColorTranslator.FromHtml(backColor);
			ASPxComboBoxCorFeriados.BackColor = convertedback;
			ASPxComboBoxCorFeriados.Value = backColor.Replace("LightGrey", "LightGray");

			textColor = Convert.IsDBNull(ParametersDto.HolidaysTextColor) ? "Black" : Convert.ToString(ParametersDto.HolidaysTextColor);
			convertedText = ColorTranslator.FromHtml(textColor);
			ASPxComboBoxTextoFeriados.BackColor = convertedText;
			ASPxComboBoxTextoFeriados.Value = textColor.Replace("LightGrey", "LightGray");

			// Exceptions default to a Red background and Black text, with the same LightGrey
			// spelling change applied to the values.
			backColor = Convert.IsDBNull(ParametersDto.ExceptionsBackColor) ? "Red" : Convert.ToString(ParametersDto.ExceptionsBackColor);
			convertedback = ColorTranslator.FromHtml(backColor);
			ASPxComboBoxExceptionsBackColor.BackColor = convertedback;
			ASPxComboBoxExceptionsBackColor.Value = backColor.Replace("LightGrey", "LightGray");

			textColor = Convert.IsDBNull(ParametersDto.ExceptionsTextColor) ? "Black" : Convert.ToString(ParametersDto.ExceptionsTextColor);
			convertedText = ColorTranslator.FromHtml(textColor);
			ASPxComboBoxExceptionsTextColor.BackColor = convertedText;
			ASPxComboBoxExceptionsTextColor.Value = textColor.Replace("LightGrey", "LightGray");

			// Approvals use the same Red and Black fallbacks as exceptions.
			backColor = Convert.IsDBNull(ParametersDto.ApprovalsBackColor) ? "Red" : Convert.ToString(ParametersDto.ApprovalsBackColor);
			convertedback = ColorTranslator.FromHtml(backColor);
			ASPxComboBoxApprovalsBackColor.BackColor = convertedback;
			ASPxComboBoxApprovalsBackColor.Value = backColor.Replace("LightGrey", "LightGray");

			textColor = Convert.IsDBNull(ParametersDto.ApprovalsTextColor) ? "Black" : Convert.ToString(ParametersDto.ApprovalsTextColor);
			convertedText = ColorTranslator.FromHtml(textColor);
			ASPxComboBoxApprovalsTextColor.BackColor = convertedText;
			ASPxComboBoxApprovalsTextColor.Value = textColor.Replace("LightGrey", "LightGray");


            // UseLocalTime is loaded on its own. Nothing in this method ties it to the GMT combo
            // at the top.
            ASPxCheckBoxUseLocalTime.Checked = ParametersDto.UseLocalTime;

			// The mode switches for tasks, canteen and multi-select are each copied as stored.
			ASPxCheckBoxAllowTaskMode.Checked = ParametersDto.AllowTaskMode;
			ASPxCheckBoxallowCanteenMode.Checked = ParametersDto.AllowCanteenMode;
			ASPxCheckBoxAllowMultiSelect.Checked = ParametersDto.AllowMultiSelect;
			ASPxCheckBoxCompensatoryBreakCalculatedThroughRestHoursBetweenShifts.Checked = ParametersDto.CompensatoryBreakCalculatedThroughRestHoursBetweenShifts;

			// A single numeric value is passed straight to the spin edit's Value.
			ASPxSpinEditValueToDiscountFromExtraHours.Value = ParametersDto.ValueToDiscountFromExtraHours;

			ASPxCheckBoxIgnoreCoordinates.Checked = ParametersDto.IgnoreCoordinates;

			ASPxCheckBoxApprovalByLevelsExtraHours.Checked = ParametersDto.ApprovalByLevelsExtraHours;

			ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked = ParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;
			ASPxCheckBoxAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours.Checked = ParametersDto.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours;

			// The night-work tolerance and the two day-without-schedule values are numeric. The
			// time to remove and the minimum work time that goes with it are separate settings
			// with no cross-check here.
			ASPxSpinEditToleranceNightWork.Value = ParametersDto.ToleranceNightWork;
			ASPxSpinEditTimeToRemoveOnDayWithoutSchedule.Value = ParametersDto.TimeToRemoveOnDayWithoutSchedule;
			ASPxSpinEditMinWorkTimeOnDayWithoutScheduleToRemoveTime.Value = ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime;
			ASPxCheckBoxMachinesSelectedInSectorsMovements.Checked = ParametersDto.MachinesSelectedInSectorsMovements;

			ASPxCheckBoxroundExtraHoursUp.Checked = ParametersDto.RoundExtraHoursUp;

			ASPxCheckBoxholidayAsNormalDayIfEmployeeHasSchedule.Checked = ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule;
			ASPxCheckBoxonlyShowToRolesOnlyIsDataDaysWithErrors.Checked = ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors;

			ASPxCheckBoxNeedTaskManagementSectorsMovementsApproval.Checked = ParametersDto.NeedTaskManagementSectorsMovementsApproval;

			ASPxCheckBoxneedMobileTaskManagementMovementsApproval.Checked = ParametersDto.NeedMobileTaskManagementMovementsApproval;

			// The auto-approve day count for task movements goes into Value as a number. The
			// approval-level day count above is set through Text instead.
			ASPxSpinEditautomaticallyApproveTaskManagementMovementsAfterXDays.Value = ParametersDto.AutomaticallyApproveTaskManagementMovementsAfterXDays;

			ASPxCheckBoxTimeBeforeOrAfterScheduleAsDayOff.Checked = ParametersDto.TimeBeforeOrAfterScheduleAsDayOff;
			ASPxCheckBoxClassifyExtraHoursByCalendarDay.Checked = ParametersDto.ClassifyExtraHoursByCalendarDay;
			ASPxCheckBoxrequiredObservationOnMobile.Checked = ParametersDto.RequiredObservationOnMobile;
			ASPxCheckBoxaddAbsenceIfNoBreakMovements.Checked = ParametersDto.AddAbsenceIfNoBreakMovements;
			// These are three automatic-movement switches. The two spin edits after them hold the
			// distance and time thresholds for automatic movements.
			ASPxCheckBoxautomaticMovements.Checked = ParametersDto.AutomaticMovements;
			ASPxCheckBoxAutomaticTaskMovements.Checked = ParametersDto.AutomaticTaskMovements;
			ASPxCheckBoxautomaticMovementsInBackGround.Checked = ParametersDto.AutomaticMovementsInBackGround;

			ASPxSpinEditminimumDistanceCheckAutomaticMovements.Value = ParametersDto.MinimumDistanceCheckAutomaticMovements;
			ASPxSpinEditminimumTimeCheckAutomaticMovements.Value = ParametersDto.MinimumTimeCheckAutomaticMovements;

			// The meal thresholds keep the spelling MinimumWokTime in both the control name and
			// the property name.
			ASPxSpinEditminimumWokTimeToCountMeal.Value = ParametersDto.MinimumWokTimeToCountMeal;
			ASPxSpinEditminimumWokTimeOnDayOffToCountMeal.Value = ParametersDto.MinimumWokTimeOnDayOffToCountMeal;

			ASPxCheckBoxaddAbsenceIfBreakLongerThanDuration.Checked = ParametersDto.AddAbsenceIfBreakLongerThanDuration;
			// The custom report header is free text held in a memo editor, which takes multi-line
			// text.
			ASPxMemocustomReportHeaderText.Text = ParametersDto.CustomReportHeaderText;

			ASPxCheckBoxmovementsInToleranceCountToWork.Checked = ParametersDto.MovementsInToleranceCountToWork;
			ASPxCheckBoxShowExpectedHoursInAllReportDays.Checked = ParametersDto.ShowExpectedHoursInAllReportDays;
			ASPxCheckBoxmovementsInBreakToleranceCountToWork.Checked = ParametersDto.MovementsInBreakToleranceCountToWork;

			ASPxCheckBoxAllowSelectAllEmployeesInMobileMultipleMovements.Checked = ParametersDto.AllowSelectAllEmployeesInMobileMultipleMovements;

			ASPxCheckBoxaddAbsencesAndExtraHoursInExemptSchedules.Checked = ParametersDto.AddAbsencesAndExtraHoursInExemptSchedules;

			ASPxSpinEditnumberOfMonthsToKeepInEticadataTasksIntegration.Value = ParametersDto.NumberOfMonthsToKeepInEticadataTasksIntegration;

			// The number of seconds within which movements are ignored is copied as a number.
			ASPxSpinEditignoreAllMovimentsBetweenSeconds.Value = ParametersDto.IgnoreAllMovimentsBetweenSeconds;

			ASPxCheckBoxshowDetailedInformationInOutMobileMovements.Checked = ParametersDto.ShowDetailedInformationInOutMobileMovements;

			ASPxCheckBoxuseScheduleTimeIfMovementsInTolerancePeriod.Checked = ParametersDto.UseScheduleTimeIfMovementsInTolerancePeriod;
			ASPxCheckBoxremoveToleranceTimeFromExtraHours.Checked = ParametersDto.RemoveToleranceTimeFromExtraHours;

			// Effective-work rounding uses three values: whether to round, whether to round up,
			// and the step. Task-work rounding on the next lines repeats the same three-part
			// shape.
			ASPxCheckBoxroundEffectiveWork.Checked = ParametersDto.RoundEffectiveWork;
			ASPxCheckBoxroundEffectiveWorkUp.Checked = ParametersDto.RoundEffectiveWorkUp;
			ASPxSpinEditroundEffectiveWorkTime.Value = ParametersDto.RoundEffectiveWorkTime;

			ASPxCheckBoxroundTaskWork.Checked = ParametersDto.RoundTaskWork;
			ASPxCheckBoxroundTaskWorkUp.Checked = ParametersDto.RoundTaskWorkUp;
			ASPxSpinEditroundTaskWorkTime.Value = ParametersDto.RoundTaskWorkTime;

			ASPxCheckBoxallowToSendWarningsToAll.Checked = ParametersDto.AllowToSendWarningsToAll;
			ASPxCheckBoxshowActiveDirectoryLoginPage.Checked = ParametersDto.ShowActiveDirectoryLoginPage;

			// Each checkbox simply mirrors its boolean parameter.
			ASPxCheckBoxshowRhNumberInsteadNumberOnReports.Checked = ParametersDto.ShowRhNumberInsteadNumberOnReports;
			ASPxCheckBoxemployeesOnlyEditWarningsCreatedByThem.Checked = ParametersDto.EmployeesOnlyEditWarningsCreatedByThem;
			ASPxCheckBoxonlyAppearWarningsCreatedAndSentToEmployee.Checked = ParametersDto.OnlyAppearWarningsCreatedAndSentToEmployee;

			ASPxCheckBoxtoleranceTimeDoesNotCountToEffectiveHours.Checked = ParametersDto.ToleranceTimeDoesNotCountToEffectiveHours;

			// The next proof-of-life date is given to a date editor through Date rather than
			// Value.
			ASPxDateEditdateOfNextProofOfLife.Date = ParametersDto.DateOfNextProofOfLife;
			// The default domain name is free text, copied as stored.
			ASPxTextBoxdefaultDomainName.Text = ParametersDto.DefaultDomainName;


			ASPxCheckBoxShowBirthdayInformation.Checked = ParametersDto.ShowBirthdayInformation;
			ASPxCheckBoxshowEmployeesDepartmentInAllReports.Checked = ParametersDto.ShowEmployeesDepartmentInAllReports;
			ASPxCheckBoxallowMultipleTasksSimultaneously.Checked = ParametersDto.AllowMultipleTasksSimultaneously;
			ASPxCheckBoxrequiredMaterialRequestOptions.Checked = ParametersDto.RequiredMaterialRequestOptions;
			ASPxCheckBoxdefaultShowPopupsVacations.Checked = ParametersDto.DefaultShowPopupsVacations;
			// Two day-count settings, copied as numbers through Value.
			ASPxSpinEditnumberDaysToJustifyAbsences.Value = ParametersDto.NumberDaysToJustifyAbsences;
			ASPxSpinEditfirstDayOfProcessingExtraHoursUntilAndAfterLimit.Value = ParametersDto.FirstDayOfProcessingExtraHoursUntilAndAfterLimit;
			ASPxCheckBoxhoursOnSaturdayCountDouble.Checked = ParametersDto.HoursOnSaturdayCountDouble;

			ASPxCheckBoxshowEmployeeNameOnWarningsOfDashboard.Checked = ParametersDto.ShowEmployeeNameOnWarningsOfDashboard;

			// The vacation day count is passed to Value as a string.
			ASPxSpinEditNumberDays.Value = ParametersDto.VacationsDays.ToString();
			// The minimum number of consecutive vacation days is a separate number from the day
			// total in NumberDays just above.
			ASPxSpinEditVacationsMinConsecutiveDays.Value = ParametersDto.VacationsMinConsecutiveDays;
			// The text box named BreakStart holds VacationsCode, not a break value.
			ASPxTextBoxBreakStart.Text = ParametersDto.VacationsCode;
			// DeleteDay shows DiscountVacationsIfWork, MarkVacations shows
			// VacationsWithoutSchedule and AllowEmployeesMark shows
			// AllowEmployeesChangeBackVacations.
			ASPxCheckBoxDeleteDay.Checked = ParametersDto.DiscountVacationsIfWork;
			ASPxCheckBoxMarkVacations.Checked = ParametersDto.VacationsWithoutSchedule;
			ASPxCheckBoxAllowEmployeesMark.Checked = ParametersDto.AllowEmployeesChangeBackVacations;
			ASPxCheckBoxDontAllowCancelApprovedVacations.Checked = ParametersDto.DontAllowCancelApprovedVacations;
			ASPxCheckBoxDifferentColorsWhenMovements.Checked = ParametersDto.VacationsDifferentColorsWhenMovements;
			ASPxCheckBoxAlertsWhenMovements.Checked = ParametersDto.VacationsAlertsWhenMovements;

			// The vacation colours default to White for the background and Yellow for the text.
			// Their values are assigned without the LightGrey spelling change used above.
			backColor = Convert.IsDBNull(ParametersDto.VacationsBackColor) ? "White" : Convert.ToString(ParametersDto.VacationsBackColor);
			convertedback = ColorTranslator.FromHtml(backColor);
			// Here Value is set before BackColor, the reverse of the blocks above. The two
			// properties are independent, so the order has no effect.
			ASPxComboBoxColorVacations.Value = backColor;
			ASPxComboBoxColorVacations.BackColor = convertedback;

			textColor = Convert.IsDBNull(ParametersDto.VacationsTextColor) ? "Yellow" : Convert.ToString(ParametersDto.VacationsTextColor);
			convertedText = ColorTranslator.FromHtml(textColor);
			ASPxComboBoxTextColorVacations.BackColor = convertedText;
			ASPxComboBoxTextColorVacations.Value = textColor;

			// The colours for vacation days that have movements use the same White and Yellow
			// fallbacks.
			backColor = Convert.IsDBNull(ParametersDto.VacationsBackColorWhenMovements) ? "White" : Convert.ToString(ParametersDto.VacationsBackColorWhenMovements);
			convertedback = ColorTranslator.FromHtml(backColor);
			ASPxComboBoxColorVacationsWhenMovements.BackColor = convertedback;
			ASPxComboBoxColorVacationsWhenMovements.Value = backColor;

			textColor = Convert.IsDBNull(ParametersDto.VacationsTextColorWhenMovements) ? "Yellow" : Convert.ToString(ParametersDto.VacationsTextColorWhenMovements);
			convertedText = ColorTranslator.FromHtml(textColor);
			ASPxComboBoxTextColorVacationsWhenMovements.BackColor = convertedText;
			ASPxComboBoxTextColorVacationsWhenMovements.Value = textColor;

            // Runs after the two-factor checkboxes have been filled from the parameters.
            EnableDisable2FA();

			// The lists are loaded in a fixed order: configurations by FirstYear, enhancement
			// rules by CreatedAt, and reasons by Name.
			VacationConfigurationList = CrudService.GetAll<VacationConfigurationDto>(CrudOrderBy.Ascending("FirstYear")).ToList();
			VacationEnhancementRuleList = CrudService.GetAll<VacationEnhancementRuleDto>(CrudOrderBy.Ascending("CreatedAt")).ToList();
			HourPackageReasonConfigurationList = CrudService.GetAll<HourPackageReasonConfigurationDto>(CrudOrderBy.Ascending("Name")).ToList();

			// The hour-package section starts with its main switch. The controls after it are
			// filled whether or not the switch is checked.
			ASPxCheckBoxUsePackageHours.Checked = ParametersDto.UseHourPackage;
			ASPxCheckBoxHourPackageAutoDisapproveExtraHoursOnApprove.Checked = ParametersDto.HourPackageAutoDisapproveExtraHoursOnApprove;

			// The value is read into a double, so the division and remainder below also work on
			// fractional minutes before the int casts drop the fraction.
			double minTotalMinutes = ParametersDto.HourPackageMaxYearMinutes;
			// Stored minutes are shown as H:MM. For example, 150 gives "2:30" and 65 gives "1:05".
			// Both parts are truncated toward zero, so 90.7 gives "1:30". A negative value such as
			// -90 gives "-1:-30".
			ASPxTextBoxHourPackageMaxYearMinutes.Text = string.Format("{0}:{1:D2}", (int)(minTotalMinutes / 60), (int)(minTotalMinutes % 60));

			// The negative yearly limit uses the same formatting. For example, 600 gives "10:00".
			minTotalMinutes = ParametersDto.HourPackageMaxYearMinutesNegative;
			ASPxTextBoxHourPackageMaxYearMinutesNegative.Text = string.Format("{0}:{1:D2}", (int)(minTotalMinutes / 60), (int)(minTotalMinutes % 60));

			// The year-transition amount uses it too. For example, 45 gives "0:45" because the
			// hour part truncates to zero.
			minTotalMinutes = ParametersDto.HourPackageYearTransitionMinutes;
			ASPxTextBoxHourPackageYearTransitionMinutes.Text = string.Format("{0}:{1:D2}", (int)(minTotalMinutes / 60), (int)(minTotalMinutes % 60));

			// Days stored as a string of digits. Each digit from 1 to 8 selects list item (digit -
			// 1), so "135" selects items 0, 2 and 4. Matching uses Contains on the string, so the
			// digits can appear in any order and any other characters are ignored. The drop-down
			// text is rebuilt in list order, with each item text followed by ";". The text is
			// cleared first so repeated loads do not append to old text. The list box must have at
			// least eight items.
			String days = ParametersDto.HourPackageDayToUse;
			ASPxDropDownEdit1.Text = "";
			// The list box lives inside the drop-down template and is found by its ID. If it is
			// not found, both the selection and the text stay as cleared.
			ASPxListBox listDayOfWeek = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

			// Each of the eight checks below handles one digit. For example, a stored value of 27
			// selects items 1 and 6, and the text becomes item 1's text, a semicolon, item 6's
			// text and another semicolon. A stored value of 10 selects only item 0, since the
			// digit 0 is never checked.
			if(listDayOfWeek != null)
				{
					if (days.Contains("1"))
					{
						listDayOfWeek.Items[0].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[0].Text + ";";
					}
					else
					{
						// Items are explicitly deselected so a selection left from earlier state
						// does not survive when the stored digit is absent.
						listDayOfWeek.Items[0].Selected = false;
					}

					if (days.Contains("2"))
					{
						listDayOfWeek.Items[1].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[1].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[1].Selected = false;
					}

					if (days.Contains("3"))
					{
						listDayOfWeek.Items[2].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[2].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[2].Selected = false;
					}

					if (days.Contains("4"))
					{
						listDayOfWeek.Items[3].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[3].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[3].Selected = false;
					}

					if (days.Contains("5"))
					{
						listDayOfWeek.Items[4].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[4].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[4].Selected = false;
					}

					if (days.Contains("6"))
					{
						listDayOfWeek.Items[5].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[5].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[5].Selected = false;
					}

					if (days.Contains("7"))
					{
						listDayOfWeek.Items[6].Selected = true;
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[6].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[6].Selected = false;
					}

					if (days.Contains("8"))
					{
						listDayOfWeek.Items[7].Selected = true;
						// Digit 8 is the highest digit read. It maps to the eighth item, at index
						// 7.
						ASPxDropDownEdit1.Text += listDayOfWeek.Items[7].Text + ";";
					}
					else
					{
						listDayOfWeek.Items[7].Selected = false;
					}
				}

			// Same digit-to-item mapping as the positive day list: digit n selects item n-1, and
			// the text is rebuilt in item order.
			ASPxDropDownEditDaysToUsePackageHoursNegative.Text = "";
			// The negative-days string is read separately from the positive one, so the two lists
			// can select different days.
			String daysNegative = ParametersDto.HourPackageDayToUseNegative;
			ASPxListBox listDayOfWeekNegative = (ASPxListBox)ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative");

			// If this inner list box is not found, the whole block is skipped and the drop-down
			// keeps the empty text set above.
			if (listDayOfWeekNegative != null)
			{
				// For example, a stored value of 8 selects only item 7, and the text becomes that
				// item's text followed by a semicolon.
				if (daysNegative.Contains("1"))
				{
					listDayOfWeekNegative.Items[0].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[0].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[0].Selected = false;
				}

				if (daysNegative.Contains("2"))
				{
					listDayOfWeekNegative.Items[1].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[1].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[1].Selected = false;
				}

				if (daysNegative.Contains("3"))
				{
					listDayOfWeekNegative.Items[2].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[2].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[2].Selected = false;
				}

				if (daysNegative.Contains("4"))
				{
					listDayOfWeekNegative.Items[3].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[3].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[3].Selected = false;
				}

				if (daysNegative.Contains("5"))
				{
					listDayOfWeekNegative.Items[4].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[4].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[4].Selected = false;
				}

				if (daysNegative.Contains("6"))
				{
					listDayOfWeekNegative.Items[5].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[5].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[5].Selected = false;
				}

				if (daysNegative.Contains("7"))
				{
					listDayOfWeekNegative.Items[6].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[6].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[6].Selected = false;
				}

				if (daysNegative.Contains("8"))
				{
					listDayOfWeekNegative.Items[7].Selected = true;
					ASPxDropDownEditDaysToUsePackageHoursNegative.Text += listDayOfWeekNegative.Items[7].Text + ";";
				}
				else
				{
					listDayOfWeekNegative.Items[7].Selected = false;
				}
			}

			// Automatic use of the hour package is set separately for absences and for delays.
			ASPxCheckBoxAutomaticallyUsePackageHoursAbsences.Checked = ParametersDto.HourPackageUseAutomaticallyAbsences;
			ASPxCheckBoxAutomaticallyUsePackageHoursDelays.Checked = ParametersDto.HourPackageUseAutomaticallyDelays;

			// Sunday handling has four flags: different value, full day, half day and fixed value.
			// They are copied independently. The fixed value itself is the minutes figure set
			// through Text a few lines down.
			ASPxCheckBoxSundayDiferent.Checked = ParametersDto.HourPackageDifferentValueSunday;
			ASPxCheckBoxSundayFullDay.Checked = ParametersDto.HourPackageFullDaySunday;
			ASPxCheckBoxSundayHalfDay.Checked = ParametersDto.HourPackageHalfDaySunday;
			ASPxCheckBoxSundayFixedValue.Checked = ParametersDto.HourPackageFixedValueSunday;


			// Rounding is a switch plus separate lower and higher direction flags. Its block size
			// is chosen by the switch statement further down. AutomaticallyApproved between them
			// holds HoursPackageAutomaticallyApproved, whose name starts with HoursPackage rather
			// than HourPackage.
			ASPxCheckBoxUseRoundValues.Checked = ParametersDto.HourPackageRoundValues;
			ASPxCheckBoxRoundLower.Checked = ParametersDto.HourPackageRoundLower;
			ASPxCheckBoxAutomaticallyApproved.Checked = ParametersDto.HoursPackageAutomaticallyApproved;
			ASPxCheckBoxRoundHigher.Checked = ParametersDto.HourPackageRoundHigher;
			ASPxCheckBoxPermitDiscountFullDayOfAbsence.Checked = ParametersDto.HourPackagePermitDiscountFullDayOfAbsence;
			ASPxCheckBoxShowExtraHours.Checked = ParametersDto.HourPackageShowExtraHours;


			// All these limits go into the editors' Text through ToString. If a value has a
			// fractional part, ToString formats it with the current thread culture, so the decimal
			// mark depends on the server's culture settings.
			ASPxSpinEditSundayFixedValue.Text = ParametersDto.HourPackageFixedValueSundayMinutes.ToString();
			ASPxSpinEditHourPackageMinDayMinutes.Text = ParametersDto.HourPackageMinDayMinutes.ToString();
			ASPxSpinEditHourPackageMaxDayMinutes.Text = ParametersDto.HourPackageMaxDayMinutes.ToString();
			ASPxSpinEditHourPackageMaxMonthMinutes.Text = ParametersDto.HourPackageMaxMonthMinutes.ToString();
			ASPxSpinEditHourPackageMaxMonthPass.Text = ParametersDto.HourPackageMaxMonthPass.ToString();
			ASPxSpinEditHourPackageMaxQuarterPass.Text = ParametersDto.HourPackageMaxQuarterPass.ToString();
			ASPxCheckBoxHourPackageNotCountNightWork.Checked = ParametersDto.HourPackageNotCountNightWork;
			ASPxSpinEditHourPackageFirstToExtraHours.Text = ParametersDto.HourPackageFirstToExtraHours.ToString();
			ASPxSpinEditHourPackageFirstToPackageHours.Text = ParametersDto.HourPackageFirstToPackageHours.ToString();
			ASPxSpinEditHoursPackagePercent.Text = ParametersDto.HoursPackagePercent.ToString();

			// The value is a double again, so the remainder keeps any fraction until the cast
			// drops it. For example, 90.5 gives "1:30".
			double extraHours = ParametersDto.HourPackageExtraHoursForOnePackageHour;
			// Same H:MM formatting as the hour-package limits, for example 120 gives "2:00".
			ASPxTextBoxHourPackageExtraHoursForOnePackageHour.Text = string.Format("{0}:{1:D2}", (int)(extraHours / 60), (int)(extraHours % 60));

			// Only block sizes 15, 30 and 60 minutes map to combo positions 0, 1 and 2. Any other
			// value leaves the combo's current selection untouched.
			int minTotalMinutesRoundValues = ParametersDto.HourPackageRoundValuesBlock;

			switch (minTotalMinutesRoundValues)
			{
				case 15:
					ASPxComboBoxRoundMinutes.SelectedIndex = 0;
					break;
				case 30:
					ASPxComboBoxRoundMinutes.SelectedIndex = 1;
					break;
				case 60:
					ASPxComboBoxRoundMinutes.SelectedIndex = 2;
					break;
				default:
					break;
			}

			ASPxCheckBoxNegativeValues.Checked = ParametersDto.HoursPackageNegativeValues;
			ASPxCheckBoxHolidayFullDay.Checked = ParametersDto.HourPackageFullDayHoliday;
			ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork.Checked = ParametersDto.HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork;
			ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = ParametersDto.HourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToString();

			// Same digit-to-item mapping as the other day lists, for the days on which the
			// per-extra-hour accumulation applies.
			ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = "";
			// This third day string is read on its own. It drives a third list box, found by its
			// own ID inside its drop-down template.
			String daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours = ParametersDto.HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours;
			ASPxListBox listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours = (ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");

			if (listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours != null)
			{
				// For example, a stored value of 67 selects items 5 and 6. The text then lists
				// their texts in that order, each followed by a semicolon.
				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("1"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[0].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[0].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[0].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("2"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[1].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[1].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[1].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("3"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[2].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[2].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[2].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("4"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[3].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[3].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[3].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("5"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[4].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[4].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[4].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("6"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[5].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[5].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[5].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("7"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[6].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[6].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[6].Selected = false;
				}

				if (daysHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Contains("8"))
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[7].Selected = true;
					ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text += listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[7].Text + ";";
				}
				else
				{
					listDayOfWeekHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Items[7].Selected = false;
				}
			}

			// The negative daily and monthly limits mirror the positive ones above but are
			// separate parameters.
			ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Checked = ParametersDto.HourPackageOnlyUnroundedTimeOfExtraHoursCounts;
			ASPxSpinEditHourPackageMaxDayMinutesNegative.Text = ParametersDto.HourPackageMaxDayMinutesNegative.ToString();
			ASPxSpinEditHourPackageMaxMonthMinutesNegative.Text = ParametersDto.HourPackageMaxMonthMinutesNegative.ToString();
			// The percentages for the first, second and third hour and for Saturday, Sunday and
			// holidays are each copied as text, with no range check.
			ASPxSpinEditHourPackageFirstHourPercentage.Text = ParametersDto.HourPackageFirstHourPercentage.ToString();
			ASPxSpinEditHourPackageSecondHourPercentage.Text = ParametersDto.HourPackageSecondHourPercentage.ToString();
			ASPxSpinEditHourPackageThirdHourPercentage.Text = ParametersDto.HourPackageThirdHourPercentage.ToString();
			ASPxSpinEditHourPackageSaturdayPercentage.Text = ParametersDto.HourPackageSaturdayPercentage.ToString();
			ASPxSpinEditHourPackageSundayPercentage.Text = ParametersDto.HourPackageSundayPercentage.ToString();
			ASPxSpinEditHourPackageHolidayPercentage.Text = ParametersDto.HourPackageHolidayPercentage.ToString();
			ASPxCheckBoxHourPackageNeedEmployeeJustification.Checked = ParametersDto.HourPackageNeedEmployeeJustification;
			// The holiday fixed value and the minimum time needed to use it form a pair, but each
			// is copied on its own.
			ASPxSpinEditHourPackageHolidayFixedValue.Text = ParametersDto.HourPackageHolidayFixedValue.ToString();
			ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.Text = ParametersDto.HourPackageHolidayMinTimeToUseFixedValue.ToString();
			ASPxCheckBoxhourPackageRoundUp.Checked = ParametersDto.HourPackageRoundUp;

			// Access permissions for absence, holiday and vacation days come first, then the
			// anti-passback switches.
			ASPxCheckBoxAllowAccessOnAbsences.Checked = ParametersDto.AllowAccessOnAbsences;
			ASPxCheckBoxAllowAccessOnHolidays.Checked = ParametersDto.AllowAccessOnHolidays;
			ASPxCheckBoxAllowAccessOnVacations.Checked = ParametersDto.AllowAccessOnVacations;
			ASPxCheckBoxAntiPassbackEmployees.Checked = ParametersDto.AntiPassbackEmployees;
			// AntiPassback and AntiPassbackReset are separate flags, and AntiPassbackEmployees
			// just above is a third. The anti-passback time itself is set in a time editor below.
			ASPxCheckBoxIsAntiPassback.Checked = ParametersDto.AntiPassback;
			ASPxCheckBoxIsAntiPassbackReset.Checked = ParametersDto.AntiPassbackReset;
			ASPxCheckBoxIsOpenButtonsVisible.Checked = ParametersDto.OpenButtonsVisible;
			ASPxCheckBoxShowNameInDashboardEmployees.Checked = ParametersDto.ShowNameInDashboardEmployees;
			ASPxCheckBoxDoNotDiscountInSameSchedule.Checked = ParametersDto.DoNotDiscountInSameSchedule;

			// The capacity period in days, the visitor interval bounds and the dashboard refresh
			// time in seconds are copied as numbers. The minimum and maximum visitor intervals are
			// not compared here.
			ASPxSpinEditNumberOfDaysToCalcCapacity.Value = ParametersDto.NumberOfDaysToCalcCapacity;
			ASPxSpinEditMinIntervalVisitors.Value = ParametersDto.MinIntervalVisitors;
			ASPxSpinEditMaxIntervalVisitors.Value = ParametersDto.MaxIntervalVisitors;
			ASPxSpinEditTimeToAllowVisitorAccessMovements.Value = ParametersDto.TimeToAllowVisitorAccessMovements;
			ASPxSpinEditTimeInSecondsToRefreshCountPeopleDashboard.Value = ParametersDto.TimeInSecondsToRefreshCountPeopleDashboard;

			// The anti-passback time and the entry and exit tolerances are DateTime values shown
			// in time editors.
			ASPxTimeEditAntiPassbackTime.DateTime = ParametersDto.AntiPassbackTime;
			ASPxTimeEditToleranceEntry.DateTime = ParametersDto.ToleranceEntry;
			ASPxTimeEditToleranceOut.DateTime = ParametersDto.ToleranceOut;

			//Validacoes
			ASPxCheckBoxValidateEmployeeEnable.Checked = ParametersDto.ValidateEmployeeEnable;
			ASPxCheckBoxValidateEmployeeIdentityTicketDate.Checked = ParametersDto.ValidateEmployeeIdentityTicketDate;
			ASPxCheckBoxValidateEmployeeAptitudeExams.Checked = ParametersDto.ValidateEmployeeAptitudeExams;
			ASPxCheckBoxValidateEmployeeA1.Checked = ParametersDto.ValidateEmployeeA1;

			// Login SAML2 / Azure Active Directory
			ASPxCheckBoxAzureAdEnabled.Checked = ParametersDto.AzureAdEnabled;
			ASPxTextBoxAzureAdIdpLoginUrl.Text = ParametersDto.AzureAdIdpLoginUrl;
			ASPxTextBoxAzureAdIdpEntityId.Text = ParametersDto.AzureAdIdpEntityId;
			ASPxTextBoxAzureAdIdpLogoutUrl.Text = ParametersDto.AzureAdIdpLogoutUrl;
			ASPxTextBoxAzureAdSpEntityId.Text = ParametersDto.AzureAdSpEntityId;
			// When no certificate file name is stored, a placeholder label is shown instead of an
			// empty text.
			ASPxLabelAzureAdCertificateFileName.Text = string.IsNullOrEmpty(ParametersDto.AzureAdCertificateFile) ? "(nenhum certificado)" : ParametersDto.AzureAdCertificateFile;

			// Runs last, once every checkbox holds its stored value.
			UpdateCheckBoxsState();
			// The grid is bound last, after every control and the three CRUD lists have been set.
			BindGridView();
		}
	}
