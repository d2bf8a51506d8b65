/*
 * Builds and stores a yearly vacation summary per employee, and rebuilds its used-day count from
 * marked vacations and absences. It also adds scheduled entry or exit movements when an
 * out-of-schedule movement is rejected, and checks whether a day's work summary is closed. The
 * rest queues SMS, email and mailbox alerts, skipping duplicates. CalcVacationsResume carries over
 * the previous year's Total, approved Older and Used, and RefreshVacationsResume writes Used, so
 * the earlier year's summary should be refreshed before the next year is calculated. All reads and
 * writes go through the shared _logic services, and most failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using static track.infrastructure.logging.AppLog;
using track.infrastructure.licensing;

namespace track.application.Logic
{
	public partial class Core
	{
		#region Vacation

		/// <summary>
		/// Returns the stored row unchanged when it is manually classified. Otherwise it recomputes
		/// Older and Total and saves the row, adding or updating it as needed. Any exception is
		/// logged and yields null, so callers must handle a null result.
		/// </summary>
		public VacationResumeDto CalcVacationsResume(Guid idEmployee, int year)
		{
			try
			{
				var vacationResumeDto = _logic.CrudService.GetByColumns<VacationResumeDto>(new Dictionary<string, object> { { "idEmployee", idEmployee }, { "year", year } })
					.FirstOrDefault();
				// A stored record is not new, whatever its IsNew column kept from the call that added it.
				if (vacationResumeDto != null)
				{
					vacationResumeDto.IsNew = false;
				}

				// A past year with no stored summary gets a blank row added and returned at once,
				// with no carry-over or rules applied.
				if (year < DateTime.Now.Year && vacationResumeDto == null)
				{
					vacationResumeDto = new VacationResumeDto() { IdEmployee = idEmployee, Year = year, IsNew = true };
					_logic.CrudService.Add(vacationResumeDto);

					return vacationResumeDto;
				}

				if (vacationResumeDto == null)
				{
					vacationResumeDto = new VacationResumeDto() { IdEmployee = idEmployee, Year = year, IsNew = true };
				}

				// Manually classified rows are returned as stored, without recalculation or a
				// save.
				if (vacationResumeDto.ManualyClassified) { return vacationResumeDto; }

				var previousYear = year - 1;

				// Reset first so a stale carry-over stays at zero when the previous year has no
				// row.
				vacationResumeDto.Older = 0;

				var olderYear = _logic.CrudService.GetByColumns<VacationResumeDto>(new Dictionary<string, object> { { "idEmployee", idEmployee }, { "year", previousYear } })
					.FirstOrDefault();

				if (olderYear != null)
				{
					// Carry-over is the previous year's Total plus its Older (only when approved)
					// minus its Used. For example, Total 22, approved Older 3 and Used 20 give 5,
					// or 2 if Older is not approved. The result can go negative.
					var olderApproved = olderYear.OlderApproved ? olderYear.Older : 0;

					vacationResumeDto.Older = olderYear.Total + olderApproved - olderYear.Used;
				}

				// ManualyClassified is always false here because of the early return above, so
				// Total restarts from the configured VacationsDays.
				vacationResumeDto.Total = vacationResumeDto.ManualyClassified ? vacationResumeDto.Total : _logic.Parameters.ParametersDto.VacationsDays;

				var employee = _logic.CrudService.Get<EmployeeDto>(idEmployee);

				if (employee != null)
				{
					// Uses the public-function join date unless its year is below 1940, in which
					// case it falls back to JoinDateDecrypt.
					var joindate = employee.PublicFunctionJoinDateDecrypt.Year < 1940 ? employee.JoinDateDecrypt : employee.PublicFunctionJoinDateDecrypt;

					var total = vacationResumeDto.Total;

					// A property cannot be passed by ref, so a local copy is adjusted and written
					// back.
					ApplyVacationConfigurationRules(ref total, joindate, year);

					vacationResumeDto.Total = total;
				}

				// The enhancement bonus and the deduction below both depend on the previous
				// calendar year's absences, up to 23:59:59 on 31 December.
				var absencesPreviousYear = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid>() { idEmployee }, new DateTime(previousYear, 1, 1), new DateTime(previousYear, 12, 31, 23, 59, 59));

				var vacationEnhancementRules = _logic.CrudService.GetAll<VacationEnhancementRuleDto>(CrudOrderBy.Ascending("CreatedAt")).ToList();

				if (vacationEnhancementRules != null && vacationEnhancementRules.Count > 0)
				{
					if (absencesPreviousYear != null && absencesPreviousYear.Count > 0)
					{
						// When absences exist but none is unjustified, minutes stay 0 and the rule
						// choice matches the no-absence branch.
						var absencesUnjustified = absencesPreviousYear.Where(x => x.Reason.IsUnjustifiedAbsence).ToList();

						int minutes = 0;

						foreach (var absence in absencesUnjustified)
						{
							minutes += absence.Absence.Hours * 60 + absence.Absence.Minutes;
						}

						float equivalentAbsences = 0;

						if (minutes > 0)
						{
							// Converts minutes into 8-hour days. A remainder of up to 4 hours adds
							// half a day and more than 4 adds a full day. For example, 600 minutes
							// (10 h) gives 1.5, and 1230 minutes (20.5 h) gives 2 days plus 4.5 h,
							// which is 3.
							float hours = minutes / 60f;

							int fullDays = (int)(hours / 8f);

							float remainingHours = hours % 8f;

							equivalentAbsences = fullDays;

							if (remainingHours > 0 && remainingHours <= 4)
							{
								equivalentAbsences += 0.5f;
							}
							else if (remainingHours > 4)
							{
								equivalentAbsences += 1;
							}
						}

						// Picks the active rule with the smallest MaxAbsences that still covers
						// the equivalent count. With active rules at 0, 2 and 5 and a count of
						// 1.5, the rule at 2 applies. If no rule covers the count, no days are
						// added.
						var rule = vacationEnhancementRules.Where(x => x.IsActive).OrderBy(x => x.MaxAbsences).Where(x => x.MaxAbsences >= (decimal)equivalentAbsences).FirstOrDefault();

						if (rule != null)
						{
							vacationResumeDto.Total += rule.NumberDaysToAdd;
						}
					}
					else
					{
						// No absences means a count of zero, so the active rule with the smallest
						// non-negative MaxAbsences applies.
						var rule = vacationEnhancementRules.Where(x => x.IsActive).OrderBy(x => x.MaxAbsences).Where(x => x.MaxAbsences >= decimal.Zero).FirstOrDefault();

						if (rule != null)
						{
							vacationResumeDto.Total += rule.NumberDaysToAdd;
						}
					}
				}

				float justificationDaysSA = 0;

				if (absencesPreviousYear != null)
				{
					var absencesNeedSA = absencesPreviousYear.Where(x => x.Reason.DiscountFromVacationsNextYear == 1).ToList();

					if (absencesNeedSA != null && absencesNeedSA.Count > 0)
					{
						foreach (var absence in absencesNeedSA)
						{
							var timeSpan = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);

							// Each absence flagged for next year's deduction costs a full day if
							// it lasts more than 300 minutes (5 h), and half a day otherwise,
							// however short it is. Exactly 5 h counts as 0.5.
							if (timeSpan.TotalMinutes > 300)
							{
								justificationDaysSA += 1;
							}
							else
							{
								justificationDaysSA += 0.5f;
							}
						}
					}
				}

				vacationResumeDto.Total -= justificationDaysSA;

				// IsNew is true only for a row built here, because stored rows were set to false
				// on load. So this picks insert or update.
				if (vacationResumeDto.IsNew)
				{
					_logic.CrudService.Add(vacationResumeDto);
				}
				else
				{
					_logic.CrudService.Update(vacationResumeDto);
				}

				return vacationResumeDto;
			}
			catch (Exception ex)
			{
				Log.Error("", ex);
				return null;
			}
		}

		/// <summary>
		/// Recounts Used for the year from marked vacation days plus absences whose reason
		/// discounts from vacations. The notes value "-1" means leave Notes unchanged. Exceptions
		/// are logged and swallowed, so a failure leaves the stored row as it was.
		/// </summary>
		public void RefreshVacationsResume(Guid idEmployee, int year, string notes = "-1")
		{
			try
			{
				float used = 0;

				var vacations = _logic.VacationRepository.GetVacationListDto(new List<Guid>() { idEmployee }, new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59), 0);

				if (vacations != null)
				{
					// The day count comes from VacationHelper.SumMarkedVacationDays and is
					// converted to float to be added to the absence fractions below.
					used += (float)VacationHelper.SumMarkedVacationDays(vacations);
				}

				var absencesAll = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid>() { idEmployee }, new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59));

				if (absencesAll != null)
				{
					var absences = absencesAll.Where(x => x.Reason.DiscountFromVacations == 1).ToList();

					if (absences != null && absences.Count > 0)
					{
						foreach (var absence in absences)
						{
							var timeSpan = new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);

							// Uses the same rule as the next-year deduction: more than 300 minutes
							// counts as one day, anything else as half a day.
							if (timeSpan.TotalMinutes > 300)
							{
								used += 1;
							}
							else
							{
								used += 0.5f;
							}
						}
					}
				}

				// Only an existing summary is updated; when none is returned, the computed count
				// is discarded.
				var vacationResumeDto = GetVacationResumeDto(idEmployee, year);

				if (vacationResumeDto != null)
				{
					vacationResumeDto.Used = used;

					if (notes != "-1")
					{
						vacationResumeDto.Notes = notes;
					}

					_logic.CrudService.Update(vacationResumeDto);
				}
			}
			catch (Exception ex)
			{
				Log.Error("", ex);
			}
		}

		#endregion

		/// <summary>
		/// Runs only if the employee's parameters enable this option and the movement id is found
		/// in the given list. A movement before the entry window gets an entry added at the
		/// scheduled EntryHourDate, and one after the exit window gets an exit added at
		/// ExitHourDate. In either case this happens only if no work movement already lies in that
		/// window.
		/// </summary>
		public void CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(Guid idEmployees, Guid idMoviments, List<MovementDto> movements)
		{
			try
			{
				var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);

				if (employee != null && GetEmployeeParametersDto(employee).RejectedMovementsOutsideScheduleCreateMovementOnSchedule)
				{
					var movement = movements.FirstOrDefault(x => x.IdMoviments == idMoviments);

					if (movement != null)
					{
						var schedule = GetScheduleFromDate(idEmployees, movement.Date);

						if (schedule != null && schedule.EmployeeHasSchedule)
						{
							if (movement.Date < schedule.StartEntryHourDate)
							{
								// A null result from the lookup also prevents the creation, since
								// only an empty list counts as "no movement yet".
								var movementsCheck = _logic.MovementRepository.GetList(new List<Guid> { idEmployees }, schedule.StartEntryHourDate, schedule.StopEntryHourDate, true, false, (int)MovementCodeType.Work);

								if (movementsCheck != null && movementsCheck.Count == 0)
								{
									AddMovementDto(schedule.EntryHourDate, idEmployees, MovementSource.Normal, AppIdentifiers.idMovimentsTypeEntryWork, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "");
								}
							}
							else if (movement.Date > schedule.StopExitHourDate)
							{
								var movementsCheck = _logic.MovementRepository.GetList(new List<Guid> { idEmployees }, schedule.StartExitHourDate, schedule.StopExitHourDate, true, false, (int)MovementCodeType.Work);

								if (movementsCheck != null && movementsCheck.Count == 0)
								{
									AddMovementDto(schedule.ExitHourDate, idEmployees, MovementSource.Normal, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "");
								}
							}
							else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
							{
								// Break movements inside the day's window are checked against each
								// break that has ProccessTimeAndMovs unset. The break's entry time
								// becomes an exit-for-break movement, and its exit time becomes an
								// entry-after-break movement.
								foreach (var breakItem in schedule.BreaksList)
								{
									if (!breakItem.ProccessTimeAndMovs)
									{
										if (movement.Date < breakItem.StartEntryHourDate)
										{
											var movementsCheck = _logic.MovementRepository.GetList(new List<Guid> { idEmployees }, breakItem.StartEntryHourDate, breakItem.StopEntryHourDate, true, false, (int)MovementCodeType.Work);

											if (movementsCheck != null && movementsCheck.Count == 0)
											{
												AddMovementDto(breakItem.EntryHourDate, idEmployees, MovementSource.Normal, AppIdentifiers.idMovimentsTypeExitForBreak, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "");
											}
										}
										else if (movement.Date > breakItem.StopExitHourDate)
										{
											var movementsCheck = _logic.MovementRepository.GetList(new List<Guid> { idEmployees }, breakItem.StartExitHourDate, breakItem.StopExitHourDate, true, false, (int)MovementCodeType.Work);

											if (movementsCheck != null && movementsCheck.Count == 0)
											{
												AddMovementDto(breakItem.ExitHourDate, idEmployees, MovementSource.Normal, AppIdentifiers.idMovimentsTypeEntryAfterBreak, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "");
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error("", ex);
			}
		}

		/// <summary>
		/// When no summary is passed, the employee's summary for that calendar day is loaded. A day
		/// is locked if it is Closed, or if it is ClosedToEmployees and the employee is the
		/// logged-in employee. With no logged-in employee, the nullable comparison is false.
		/// </summary>
		public bool CheckIfDayIsLocked(WorkResumeDto workResumeDto, Guid idEmployee, DateTime date)
		{
			if (workResumeDto == null)
			{
				workResumeDto = _logic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[]{
					CrudFilter.In("IdEmployee", new List<Guid> { idEmployee }),
					CrudFilter.Between("Date", date.Date, AppConstants.GetEndDay(date)) })
					.OrderBy(x => x.IdEmployee).ThenBy(x => x.Date)
					.FirstOrDefault();
			}

			if (workResumeDto != null)
			{
				if (workResumeDto.Closed || (workResumeDto.ClosedToEmployees && idEmployee == _logic.EmployeeDetails?.Employee?.IdEmployees))
					return true;
			}

			return false;
		}

		#region Alerts

		/// <summary>
		/// Returns true without adding anything when a matching SMS already counts as a duplicate,
		/// so true means queued or already present.
		/// </summary>
		public bool AddAlertsSMSToEmployee(Guid idEmployeesAlerts, string numberToSend, string messageToSend, bool checkSMSSendOnDate)
		{
			var alertsSMSDtos = CheckDuplicateSMS(numberToSend, messageToSend, checkSMSSendOnDate);

			if (alertsSMSDtos != null && alertsSMSDtos.Count > 0) { return true; }

			return _logic.CrudService.Add(new AlertsSMSDto()
			{
				IdEmployeesAlerts = idEmployeesAlerts,
				NumberToSend = numberToSend,
				MessageToSend = messageToSend
			});
		}

		public List<AlertsSMSDto> CheckDuplicateSMS(string numberToSend, string messageToSend, bool checkSMSSendOnDate)
		{
			// Window in minutes: an SMS sent within the last 30 minutes still counts as a
			// duplicate.
			int toleranceToSendSMS = -30;

			// In date mode, a duplicate is the same number and text created on today's calendar
			// date. Otherwise it is one that is still unsent or was sent inside the tolerance
			// window. Every SMS row is loaded and filtered in memory.
			if (checkSMSSendOnDate)
			{
				return _logic.CrudService
				.GetAll<AlertsSMSDto>(CrudOrderBy.Ascending(nameof(AlertsSMSDto.DateSend)))
				.Where(x => x.NumberToSend == numberToSend && x.MessageToSend == messageToSend
				&& x.CreatedAt.Value.Date == DateTime.Now.Date).ToList();
			}
			else
			{
				return _logic.CrudService
				.GetAll<AlertsSMSDto>(CrudOrderBy.Ascending(nameof(AlertsSMSDto.DateSend)))
				.Where(x => x.NumberToSend == numberToSend && x.MessageToSend == messageToSend
				&& (x.DateSend == null || x.DateSend > DateTime.Now.AddMinutes(toleranceToSendSMS))).ToList();
			}
		}

		/// <summary>
		/// With merging on, the body is appended with a space to the first unsent email for the
		/// same alert id, and subject, recipients and attachment of the new alert are ignored.
		/// Without a pending email it falls through to the duplicate check. A found duplicate
		/// returns true without adding.
		/// </summary>
		public bool AddAlertEmailToEmployee(Guid idEmployeesAlerts, string emailsToSend, string subjecToSend, string bodyToSend, string attachPath, bool checkOnlyEmail, bool checkEmailSendOnDate, bool mergeEmailsIntoOne)
		{
			if (mergeEmailsIntoOne)
			{
				var alertsEmailDto = _logic.CrudService.GetByFilters<AlertsEmailDto>(new CrudFilter[]{
					CrudFilter.Equal("IdEmployeesAlerts", idEmployeesAlerts),
					CrudFilter.IsNull("DateSend") })
					.FirstOrDefault();

				if (alertsEmailDto != null)
				{
					alertsEmailDto.BodyToSend += " " + bodyToSend;

					return _logic.CrudService.Update(alertsEmailDto);
				}
			}

			var alertsEmailDtos = CheckDuplicateEmails(emailsToSend, subjecToSend, bodyToSend, checkOnlyEmail, checkEmailSendOnDate);

			if (alertsEmailDtos != null && alertsEmailDtos.Count > 0) { return true; }

			return _logic.CrudService.Add(new AlertsEmailDto()
			{
				IdEmployeesAlerts = idEmployeesAlerts,
				EmailsToSend = emailsToSend,
				SubjecToSend = subjecToSend,
				BodyToSend = bodyToSend,
				AttachPath = attachPath
			});
		}

		/// <summary>
		/// Three modes: recipients only, matching any unsent email to the same addresses; a
		/// repository query by send date; or an exact match of recipients, subject and body among
		/// unsent emails. Results are ordered by CreatedAt.
		/// </summary>
		public List<AlertsEmailDto> CheckDuplicateEmails(string emailsToSend, string subjecToSend, string bodyToSend, bool checkOnlyEmail, bool checkEmailSendOnDate)
		{
			if (checkOnlyEmail)
			{
				return _logic.CrudService.GetByFilters<AlertsEmailDto>(new CrudFilter[]{
					CrudFilter.Equal("EmailsToSend", emailsToSend),
					CrudFilter.IsNull("DateSend") },
					new CrudOrderBy[] { CrudOrderBy.Ascending("CreatedAt") });
			}
			else
			{
				if (checkEmailSendOnDate)
				{
					return _logic.AlertRepository.GetAlertsEmailListDtoBySendOnDate(emailsToSend, subjecToSend, bodyToSend);
				}
				else
				{
					return _logic.CrudService.GetByFilters<AlertsEmailDto>(new CrudFilter[]{
						CrudFilter.Equal("EmailsToSend", emailsToSend),
						CrudFilter.Equal("SubjecToSend", subjecToSend),
						CrudFilter.Equal("BodyToSend", bodyToSend),
						CrudFilter.IsNull("DateSend") },
						new CrudOrderBy[] { CrudOrderBy.Ascending("CreatedAt") });
				}
			}
		}

		/// <summary>
		/// Rejects an empty superior id or a blank message before any write. The message is stored
		/// trimmed and the alert type id is stored as text. A failed add is logged and reported as
		/// false rather than thrown.
		/// </summary>
		private bool TryAddAlertMailBox(Guid idEmployee, Guid idEmployeesSuperior, Guid idAlertsType, DateTime occurrenceDate, string message)
		{
			if (idEmployeesSuperior == Guid.Empty || string.IsNullOrWhiteSpace(message))
			{
				return false;
			}

			try
			{
				_logic.CrudService.Add(new MailBoxDto
				{
					IdEmployees = idEmployee,
					IdEmployeesSuperior = idEmployeesSuperior,
					OccurrenceDate = occurrenceDate,
					TypeMailBox = idAlertsType.ToString(),
					Message = message.Trim()
				});

				return true;
			}
			catch (Exception ex)
			{
				Log.Error("Failed to add alert mailbox entry.", ex);
				return false;
			}
		}

		#endregion
	}
}
