/*
 * Records absences for one employee, day by day, and adds automatic timeclock movements.
 * ProcessAbsencesToDB loads the employee's schedules and work resumes for a window around the
 * requested span. It checks the reason's duration limits, then walks each calendar day: it finds
 * the day's schedule, skips or rejects the day, or clips the absence to working and fixed hours,
 * caps it and checks the vacation balance. It then inserts or updates the absence and triggers
 * recalculation, approval and tracking requests. CheckAddMovementAutomaticInsOuts can skip when a
 * movement of the same type already exists that day, shifts the time by a random offset and hands
 * it to CheckMovementToAdd.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Constants;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Logic
{
	public partial class Core
	{
		/// <summary>
		/// Returns an ArrayList that mixes written AbsenceDto objects with integer codes. Codes -2
		/// and -3 come from the day-duration limits and -4 and -5 from the minute limits; each of
		/// these ends the call with that code as the only item. Code -6 marks a locked day and 99
		/// marks a missing vacation summary or too small a balance; both are added per day while
		/// the loop goes on. idAbsencesList gets only the IDs of absences created through
		/// AddAbsence.
		/// </summary>
		public ArrayList ProcessAbsencesToDB(Guid idEmployees, DateTime startDate, DateTime endDate, Guid idReasons, string justification, bool approved, bool insert, Guid idAbsences, bool diasSeguidos, string absenceJustificationPath, bool approvedBySuperior, bool isToApprove, out List<Guid> idAbsencesList, string idEmployeeToDoTheAction = "", string app = "")
		{
			// The out parameter must be assigned before the early returns below, so it is set
			// first.
			idAbsencesList = new List<Guid>();
			// An empty actor defaults to the logged-in employee from _logic.EmployeeDetails.
			if (idEmployeeToDoTheAction == "")
				idEmployeeToDoTheAction = _logic.EmployeeDetails.Employee.IdEmployees.ToString();

			// A blank or single-space justification is replaced by a timestamped text, whose
			// prefix depends on insert.
			if (string.IsNullOrEmpty(justification) || justification == " ")
			{
				if (insert)
					justification = "Criada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				else
					justification = "Editada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			}

			DateTime day = startDate;
			ArrayList res = new ArrayList();

			// The window runs from two days before the start to the end of the day after the end,
			// so shifts that begin the day before or end the day after can still be matched by
			// StartOfDay/EndOfDay.
			Dictionary<DateTime, ScheduleDto> schedulesDictionary = GetSchedulesDictionary(idEmployees, startDate.AddDays(-2), AppConstants.GetEndDay(endDate.AddDays(1)), false);

			// Example: 09:00 on one day to 13:00 two days later falls on different dates and lasts
			// 52h, so each day gets its own 09:00–13:00 slice. 22:00 to 06:00 the next day lasts
			// only 8h and stays one continuous span.
			bool multipleDaysInTheSameSchedule = false;

			//if the diference between the hours in the initialDate and the finalDate is superior to 24h, it should be shareded
			if (startDate.Date < endDate.Date && (endDate - startDate).TotalHours > 24)
				multipleDaysInTheSameSchedule = true;

			// With no matching reason every flag stays false and every limit stays zero, so none
			// of the duration checks apply.
			ReasonDto reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReasons);

			bool adjustFixedPeriod = false;
			bool separateFixedPeriod = false;
			bool discountFromVacations = false;
			bool deleteVacationDay = false;
			bool addAbsencesOnHolidaysIfHaveSchedule = false;
			string idReasonCode = "";
			int minDuration = 0;
			int maxDuration = 0;
			int minDurationMinutes = 0;
			int maxDurationMinutes = 0;
			if (reason != null)
			{
				adjustFixedPeriod = reason.AdjustFixedPeriod == 1;
				separateFixedPeriod = reason.SeparateFixedPeriod == 1;
				discountFromVacations = reason.DiscountFromVacations == 1;
				minDuration = reason.MinDuration;
				maxDuration = reason.MaxDuration;
				minDurationMinutes = reason.MinDurationMinutes;
				maxDurationMinutes = reason.MaxDurationMinutes;
				deleteVacationDay = reason.DeleteVacationDay;
				addAbsencesOnHolidaysIfHaveSchedule = reason.AddAbsencesOnHolidaysIfHaveSchedule;
				idReasonCode = reason.Code;
			}

			// The limits measure the whole span, including non-working days, and a zero limit
			// disables its check. Example: minDuration 2 and a span of 1.5 days returns only -2,
			// and nothing is written.
			if (minDuration > 0 && (endDate - startDate).TotalDays < minDuration)
			{
				res.Add(-2);
				return res;
			}

			if (maxDuration > 0 && (endDate - startDate).TotalDays > maxDuration)
			{
				res.Add(-3);
				return res;
			}

			if (minDurationMinutes > 0 && (endDate - startDate).TotalMinutes < minDurationMinutes)
			{
				res.Add(-4);
				return res;
			}

			if (maxDurationMinutes > 0 && (endDate - startDate).TotalMinutes > maxDurationMinutes)
			{
				res.Add(-5);
				return res;
			}

			// Work resumes are read from the day before the start up to the last second of the day
			// after the end.
			List<WorkResumeAggregateDto> workResumeAggregateList = _logic.WorkResumeRepository.GetWorkResumeAggregate(new() { idEmployees }, startDate.AddDays(-1).Date, endDate.Date.AddDays(2).AddSeconds(-1));

			string firstWorkResumeEmployeeName = workResumeAggregateList?.Count > 0 ? workResumeAggregateList.First().Employee.Name : "";
			string employeeName = string.IsNullOrEmpty(firstWorkResumeEmployeeName) ? _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees)?.Name : firstWorkResumeEmployeeName;

			// day keeps startDate's time of day, so the loop stops once that time on a later date
			// passes endDate. Example: 10:00 to 09:00 the next day runs once, because the next
			// candidate is 10:00 on that day.
			while (day <= endDate)
			{
				DateTime dayOfAbsence;
				DateTime absStartForSchedule, absEndForSchedule;

				// In split mode each day uses the same clock window. If the end time is not after
				// the start time, the window wraps, so 22:00–06:00 becomes 22:00 today to 06:00
				// tomorrow. Otherwise the full original span is used.
				if (multipleDaysInTheSameSchedule)
				{
					DateTime initialDateShared = day.Date.Add(startDate.TimeOfDay);
					DateTime endDateShared = day.Date.Add(endDate.TimeOfDay);
					if (endDateShared <= initialDateShared)
						endDateShared = endDateShared.AddDays(1);

					absStartForSchedule = initialDateShared;
					absEndForSchedule = endDateShared;
				}
				else
				{
					absStartForSchedule = startDate;
					absEndForSchedule = endDate;
				}

				ScheduleDto thisSchedForAbsenceDay;
				// A 00:00–23:59 span is matched by schedule date. Any other span is matched by the
				// schedule whose StartOfDay–EndOfDay window contains its start.
				if (absStartForSchedule.TimeOfDay == TimeSpan.Zero && absEndForSchedule.Hour == 23 && absEndForSchedule.Minute == 59)
					thisSchedForAbsenceDay = schedulesDictionary.Values.FirstOrDefault(x => absStartForSchedule.Date == x.Date);
				else
					thisSchedForAbsenceDay = schedulesDictionary.Values.FirstOrDefault(x => absStartForSchedule >= x.StartOfDay && absStartForSchedule <= x.EndOfDay);

				// Without a matched schedule, the absence is dated on the calendar date of its
				// start.
				dayOfAbsence = thisSchedForAbsenceDay?.Date ?? absStartForSchedule.Date; 

				// The schedule is looked up again by date through ResolveScheduleForLeaveMarking
				// and replaces the match above; the later code still checks it for null.
				thisSchedForAbsenceDay = ResolveScheduleForLeaveMarking(idEmployees, dayOfAbsence, schedulesDictionary);

				// Work resume data for holiday info (optional - schedule is the primary source for absence data)
				WorkResumeAggregateDto wrEmployee = null;
				// The work resume is skipped in split mode and for a single-date span from hour 0
				// to hour 23. Holiday detection then falls back to VerifyHolidays, and the break
				// time stays zero.
				if (workResumeAggregateList != null && workResumeAggregateList.Count > 0 && !multipleDaysInTheSameSchedule)
				{
					if (!(startDate.Date == endDate.Date && startDate.Hour == 0 && endDate.Hour == 23))
						wrEmployee = workResumeAggregateList.FirstOrDefault(wr => wr.WorkResume.Date.Date == dayOfAbsence.Date);
				}

				#region Deletar os dias das VacationDay conforme esta informação na razão de ausencia
				if (deleteVacationDay)
				{
					// This uses the loop's calendar day rather than dayOfAbsence. It runs before
					// the schedule, holiday and lock checks, so vacations are removed even on days
					// skipped further down.
					DateTime dayStart = new DateTime(day.Year, day.Month, day.Day, 0, 0, 0);
					DateTime dayEnd = new DateTime(day.Year, day.Month, day.Day, 23, 59, 59);

					// The lookup uses the current day only, so the first vacation of this day is
					// removed on each iteration.
					List<VacationDto> listVac = _logic.VacationRepository.GetVacationListDto(new List<Guid>() { idEmployees }, dayStart, dayEnd, 1);
					//Remover as ferias deste dia, caso existam
					if (listVac != null && listVac.Count > 0)
					{
						VacationDto vac = listVac.First();
						//Caso o dia tenha 1 dia inteiro de duração, vamos apagar as ferias deste dia e atualizar o resumo
						if (vac.NumberDays >= 1)
						{
							_logic.VacationRepository.DeleteVacation(idEmployees, vac.IdVacations);
							//Remover do sumário
							List<VacationResumeDto> listResumes = _logic.CrudService.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", idEmployees), CrudFilter.Equal("Year", day.Year) }, new[] { CrudOrderBy.Ascending("Year") });
							// Only the first summary for that year is reduced by the deleted
							// vacation's NumberDays; vacations shorter than one day are left
							// alone.
							if (listResumes.Count > 0)
							{
								VacationResumeDto resumeVac = listResumes[0];
								resumeVac.Used -= vac.NumberDays;
								_logic.CrudService.Update<VacationResumeDto>(resumeVac);
							}
						}
					}
				}
				#endregion

				// Holiday detection from schedule IsHoliday or work resume
				bool holiday = wrEmployee != null ? wrEmployee.WorkResume.IsHoliday : VerifyHolidays(thisSchedForAbsenceDay?.Date ?? absStartForSchedule, idEmployees);

				// Unless diasSeguidos is set, a day is skipped without any code when it has no
				// schedule, the schedule is not working time, or it is a holiday and the reason
				// does not allow holiday absences. With diasSeguidos every day goes on.
				if (!diasSeguidos && (thisSchedForAbsenceDay == null || !thisSchedForAbsenceDay.EmployeeHasSchedule || (thisSchedForAbsenceDay.EmployeeHasSchedule && holiday && !addAbsencesOnHolidaysIfHaveSchedule)))
				{
					day = day.AddDays(1);
					continue;
				}

				// A locked day adds -6 and is skipped, and the following days are still processed.
				if (CheckIfDayIsLocked(null, idEmployees, dayOfAbsence))
				{
					res.Add(-6);
					day = day.AddDays(1);
					continue;
				}


				if (thisSchedForAbsenceDay != null && thisSchedForAbsenceDay.EmployeeHasSchedule)
				{
					DateTime minWorkHours = thisSchedForAbsenceDay.MinWorkHours;
					// A week schedule with a zero daily minimum gets a fifth of the weekly minimum
					// on non-holiday weekdays; dailyMinutes holds hours. Example: 2400 weekly
					// minutes is 40h, which gives a daily minimum of 08:00.
					if (thisSchedForAbsenceDay.WeekSchedule && minWorkHours.Hour == 0 && minWorkHours.Minute == 0 && minWorkHours.Second == 0 && dayOfAbsence.DayOfWeek != DayOfWeek.Saturday && dayOfAbsence.DayOfWeek != DayOfWeek.Sunday && !holiday)
					{
						double dailyMinutes = (TimeSpan.FromMinutes(thisSchedForAbsenceDay.MinutesMinWeekWorkHours)).TotalHours / 5;
						minWorkHours = minWorkHours.AddHours(dailyMinutes);
					}

					#region Break Hours
					// Break time comes from the work resume's BreakHours and is zero when there is
					// no work resume.
					TimeSpan breakTime = new TimeSpan(0, 0, 0, 0);
					if (wrEmployee != null)
					{
						DateTime breakHours = wrEmployee.WorkResume.BreakHours;
						breakTime = new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second);
					}
					#endregion

					// The span is clamped into the schedule's entry–exit window. Example: schedule
					// 09:00–18:00 and absence 07:00–10:00 give 09:00–10:00. A span lying wholly
					// outside collapses to a zero-length point at entry or exit.
					DateTime initialTime = absStartForSchedule;
					DateTime finalTime = absEndForSchedule;
					if (initialTime < thisSchedForAbsenceDay.EntryHourDate)
						initialTime = thisSchedForAbsenceDay.EntryHourDate;

					if (initialTime > thisSchedForAbsenceDay.ExitHourDate)
						initialTime = thisSchedForAbsenceDay.ExitHourDate;

					if (finalTime < thisSchedForAbsenceDay.EntryHourDate)
						finalTime = thisSchedForAbsenceDay.EntryHourDate;

					if (finalTime > thisSchedForAbsenceDay.ExitHourDate)
						finalTime = thisSchedForAbsenceDay.ExitHourDate;

					DateTime initialTimeAjustada = initialTime;
					DateTime finalTimeAjustada = finalTime;
					// Fixed periods narrow the span further, but only when the reason asks for it.
					if (adjustFixedPeriod)
					{
						// Verificar os fixos
						if (thisSchedForAbsenceDay.Fixed1 && thisSchedForAbsenceDay.Fixed2)
						{
							// With two fixed periods and separation on, each period gets its own
							// absence where it overlaps the clamped span. Example: periods
							// 10:00–12:00 and 14:00–16:00 and absence 11:00–15:00 give 11:00–12:00
							// and 14:00–15:00. These parts always go through AddAbsence, whatever
							// insert is, and skip the cap, the vacation check and the approval
							// steps below.
							if (separateFixedPeriod)
							{
								#region Tratar da ausencia fixo a fixo 
								DateTime initialTimeAjustadaParcial = thisSchedForAbsenceDay.FixedStart1Date;

								DateTime finalTimeAjustadaParcial = thisSchedForAbsenceDay.FixedStop1Date;

								if (initialTimeAjustadaParcial < initialTimeAjustada)
									initialTimeAjustadaParcial = initialTimeAjustada;

								if (finalTimeAjustadaParcial > finalTimeAjustada)
									finalTimeAjustadaParcial = finalTimeAjustada;

								if (initialTimeAjustadaParcial < finalTimeAjustadaParcial)
								{
									TimeSpan absenceTimeParcial = CalculateAbsenceTime(thisSchedForAbsenceDay, dayOfAbsence, initialTimeAjustadaParcial, finalTimeAjustadaParcial, breakTime);

									AbsenceDto absenceParcial = AddAbsence(idEmployees, idReasons, dayOfAbsence, initialTimeAjustadaParcial,
										finalTimeAjustadaParcial, absenceTimeParcial, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);

									if (absenceParcial != null)
									{
										res.Add(absenceParcial);
										idAbsencesList.Add(absenceParcial.IdAbsences);
										RecalcEmployeeContingentValues(idEmployees, dayOfAbsence, idReasons);
									}
								}

								initialTimeAjustadaParcial = thisSchedForAbsenceDay.FixedStart2Date;

								finalTimeAjustadaParcial = thisSchedForAbsenceDay.FixedStop2Date;

								if (initialTimeAjustadaParcial < initialTimeAjustada)
									initialTimeAjustadaParcial = initialTimeAjustada;

								if (finalTimeAjustadaParcial > finalTimeAjustada)
									finalTimeAjustadaParcial = finalTimeAjustada;

								if (initialTimeAjustadaParcial < finalTimeAjustadaParcial)
								{
									TimeSpan absenceTimeParcial = CalculateAbsenceTime(thisSchedForAbsenceDay, dayOfAbsence, initialTimeAjustadaParcial, finalTimeAjustadaParcial, breakTime);

									AbsenceDto absenceParcial = AddAbsence(idEmployees, idReasons, dayOfAbsence, initialTimeAjustadaParcial,
											finalTimeAjustadaParcial, absenceTimeParcial, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
									if (absenceParcial != null)
									{
										res.Add(absenceParcial);
										idAbsencesList.Add(absenceParcial.IdAbsences);
										RecalcEmployeeContingentValues(idEmployees, dayOfAbsence, idReasons);
									}
								}
								#endregion
								#region Recalculos de Horas
								// Verificação de recalcular ou não caso a marcação (entradas ou saídas) ocorra no passado/futuro
								if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
									RecalcData(null, string.Empty, dayOfAbsence, dayOfAbsence, false, null, new List<Guid>() { idEmployees });
								#endregion
								// The day is finished here, so the shared tail of the loop is not
								// reached.
								day = day.AddDays(1);
								continue;
							}
							else
							{
								// Without separation the span is bounded by the start of the first
								// period and the end of the second. An endpoint inside the gap
								// moves to the nearest period edge. Example: with 10:00–12:00 and
								// 14:00–16:00, a span of 12:30–15:00 becomes 14:00–15:00.
								if (initialTimeAjustada < thisSchedForAbsenceDay.FixedStart1Date)
									initialTimeAjustada = thisSchedForAbsenceDay.FixedStart1Date;

								if (finalTimeAjustada > thisSchedForAbsenceDay.FixedStop2Date)
									finalTimeAjustada = thisSchedForAbsenceDay.FixedStop2Date;

								if (initialTimeAjustada > thisSchedForAbsenceDay.FixedStop1Date && initialTimeAjustada < thisSchedForAbsenceDay.FixedStart2Date)
									initialTimeAjustada = thisSchedForAbsenceDay.FixedStart2Date;

								if (finalTimeAjustada < thisSchedForAbsenceDay.FixedStart2Date && finalTimeAjustada > thisSchedForAbsenceDay.FixedStop1Date)
									finalTimeAjustada = thisSchedForAbsenceDay.FixedStop1Date;
							}
						}
						else if (thisSchedForAbsenceDay.Fixed1)
						{
							// With a single fixed period, the span is clamped to that period
							// alone.
							if (initialTimeAjustada < thisSchedForAbsenceDay.FixedStart1Date)
								initialTimeAjustada = thisSchedForAbsenceDay.FixedStart1Date;

							if (finalTimeAjustada > thisSchedForAbsenceDay.FixedStop1Date)
								finalTimeAjustada = thisSchedForAbsenceDay.FixedStop1Date;
						}
						else if (thisSchedForAbsenceDay.Fixed2)
						{
							if (initialTimeAjustada < thisSchedForAbsenceDay.FixedStart2Date)
								initialTimeAjustada = thisSchedForAbsenceDay.FixedStart2Date;

							if (finalTimeAjustada > thisSchedForAbsenceDay.FixedStop2Date)
								finalTimeAjustada = thisSchedForAbsenceDay.FixedStop2Date;
						}
					}

					TimeSpan absenceTime = CalculateAbsenceTime(thisSchedForAbsenceDay, dayOfAbsence, initialTimeAjustada, finalTimeAjustada, breakTime);

					// The duration is capped at the daily minimum plus any whole days it contains.
					// Example: a 08:00 minimum and a 9h absence give 8h.
					TimeSpan minTime = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
					minTime = minTime.Add(TimeSpan.FromDays(absenceTime.Days));
					if (absenceTime > minTime) //Limitar a ausencia caso ela seja maior que o número minimo de horas (sem almoço)
						absenceTime = minTime;

					#region Verificar se ocorre o desconto de Férias
					// The balance comes from the summary for startDate's year. If it is missing,
					// CalcVacationsResume builds it first; if it is still missing, the day gets
					// 99.
					if (discountFromVacations)
					{
						List<VacationResumeDto> listResumes = _logic.CrudService
									.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", idEmployees), CrudFilter.Equal("Year", startDate.Year) }, new[] { CrudOrderBy.Ascending("Year") }).ToList();
						if (listResumes.Count == 0)
						{
							CalcVacationsResume(idEmployees.ToString(), startDate.Year);
							listResumes = _logic.CrudService
									.GetByFilters<VacationResumeDto>(new[] { CrudFilter.Equal("IdEmployee", idEmployees), CrudFilter.Equal("Year", startDate.Year) }, new[] { CrudOrderBy.Ascending("Year") }).ToList();
						}

						VacationResumeDto summary = listResumes.FirstOrDefault();
						if (summary == null)
						{
							res.Add(99);
							day = day.AddDays(1);
							continue;
						}

						double total = summary.Total;
						double older = summary.Older;
						// Carried-over days count only when they have been approved.
						if (!summary.OlderApproved)
							older = 0;

						double used = summary.Used;
						double fromThisHour = 0;
						// When editing, the absence's own use is given back: more than 300 minutes
						// counts as 1 day, otherwise 0.5. This uses the newly computed duration
						// without its days part.
						if (!insert && idAbsences != Guid.Empty)
						{
							TimeSpan timeOfTheAbsence = new TimeSpan(absenceTime.Hours, absenceTime.Minutes, 0);
							if (timeOfTheAbsence.TotalMinutes > 300)
								fromThisHour = 1;
							else
								fromThisHour = 0.5d;
						}

						// Example: total 22, unapproved older 3 counted as 0, used 21.5, and an
						// edited 4h absence adding 0.5 give daysLeft 1.0.
						double daysLeft = total + older - used + fromThisHour;
						// An absence longer than half the minimum time needs at least one full day
						// left; a shorter one needs any positive balance. Example with an 8h
						// minimum: 5h needs daysLeft ≥ 1, while 3h needs only more than 0.
						if (absenceTime.Days > 0 || absenceTime.TotalHours > minTime.TotalHours / 2)
						{
							if (daysLeft < 1)
							{
								res.Add(99);
								day = day.AddDays(1);
								continue;
							}
						}
						else
						{
							if (daysLeft <= 0)
							{
								res.Add(99);
								day = day.AddDays(1);
								continue;
							}
						}
					}
					#endregion

					// For Isento or week schedules the span is rebuilt from the capped duration.
					// It is anchored at its end when StartPreviousDay is set and at its start
					// otherwise. Example: start 09:00 and 8h give an end of 17:00.
					if (thisSchedForAbsenceDay.Isento || thisSchedForAbsenceDay.WeekSchedule)
					{
						if (thisSchedForAbsenceDay.StartPreviousDay)
							initialTimeAjustada = finalTimeAjustada.AddHours(-absenceTime.Hours).AddMinutes(-absenceTime.Minutes).AddSeconds(-absenceTime.Seconds);
						else
							finalTimeAjustada = initialTimeAjustada.AddHours(absenceTime.Hours).AddMinutes(absenceTime.Minutes).AddSeconds(absenceTime.Seconds);
					}

					AbsenceDto absence = null;
					// On insert, idAbsences takes the new ID, and the approval and tracking calls
					// below use it. RecalcData runs here even when AddAbsence returns null.
					if (insert)
					{
						absence = AddAbsence(idEmployees, idReasons, dayOfAbsence, initialTimeAjustada, finalTimeAjustada, absenceTime, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
						if (absence != null)
						{
							res.Add(absence);
							idAbsences = absence.IdAbsences;
							idAbsencesList.Add(absence.IdAbsences);
							RecalcEmployeeContingentValues(idEmployees, dayOfAbsence, idReasons);
						}
						// Verificação de recalcular ou não caso a marcação (entradas ou saídas) ocorra no passado/futuro
						if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
							RecalcData(null, idEmployees.ToString(), dayOfAbsence, dayOfAbsence, false, null);
					}
					else
					{
						// Updates reuse the same idAbsences on every iterated day.
						absence = UpdateAbsence(idAbsences, idEmployees, idReasons, dayOfAbsence, initialTimeAjustada, finalTimeAjustada, absenceTime, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
						if (absence != null)
						{
							res.Add(absence);
							RecalcEmployeeContingentValues(idEmployees, dayOfAbsence, idReasons);
							// Verificação de recalcular ou não caso a marcação (entradas ou saídas) ocorra no passado/futuro
							if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
								RecalcData(null, idEmployees.ToString(), dayOfAbsence, dayOfAbsence, false, null);
						}
					}

					#region Action - Approvals
					// Approvals and tracking requests run whether or not the write returned an
					// absence, using the current idAbsences.
					AddOrUpdateApprovals("absences", idAbsences.ToString(), idEmployeeToDoTheAction, idEmployees.ToString(), approved, isToApprove);
					#endregion

					#region Action - Pedidos por aceitar Rh
					CheckTrackingRequests(idAbsences.ToString(), "absences", idEmployees.ToString(), approved, false, idEmployeeToDoTheAction);
					#endregion

				}
				else
				{
					///Caso não tenha horário nos calculos, criar um default as 12:00
					if (diasSeguidos)
					{
						// Example: a schedule window from 06:00 to 06:00 the next day puts the
						// zero-length marker at 18:00.
						DateTime middleTime;
						if (thisSchedForAbsenceDay == null)
						{
							middleTime = new DateTime(dayOfAbsence.Year, dayOfAbsence.Month, dayOfAbsence.Day, 12, 0, 0);
						}
						else
						{
							DateTime start = thisSchedForAbsenceDay.StartOfDay;
							TimeSpan diff = thisSchedForAbsenceDay.EndOfDay - thisSchedForAbsenceDay.StartOfDay;
							middleTime = start + TimeSpan.FromTicks(diff.Ticks / 2);
						}

						if (insert)
						{
							AbsenceDto absence = AddAbsence(idEmployees, idReasons, dayOfAbsence, middleTime, middleTime, TimeSpan.Zero, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
							if (absence != null)
							{
								idAbsences = absence.IdAbsences;
								res.Add(absence);
								idAbsencesList.Add(absence.IdAbsences);
								RecalcEmployeeContingentValues(idEmployees, dayOfAbsence, idReasons);
							}

							// Verificação de recalcular ou não caso a marcação (entradas ou saídas) ocorra no passado/futuro
							if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
								RecalcData(null, idEmployees.ToString(), dayOfAbsence, dayOfAbsence, false, null);
						}
						else
						{
							AbsenceDto absence = UpdateAbsence(idAbsences, idEmployees, idReasons, dayOfAbsence, middleTime, middleTime, TimeSpan.Zero, justification, approved, false, "", approvedBySuperior, absenceJustificationPath);
							if (absence != null)
							{
								res.Add(absence);
								RecalcEmployeeContingentValues(idEmployees, dayOfAbsence, idReasons);
								// Verificação de recalcular ou não caso a marcação (entradas ou saídas) ocorra no passado/futuro
								if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
									RecalcData(null, idEmployees.ToString(), dayOfAbsence, dayOfAbsence, false, null);
							}
						}

						#region Action - Approvals
						AddOrUpdateApprovals("absences", idAbsences.ToString(), idEmployeeToDoTheAction, idEmployees.ToString(), approved, isToApprove);
						#endregion

						#region Action - Pedidos por aceitar Rh
						CheckTrackingRequests(idAbsences.ToString(), "absences", idEmployees.ToString(), approved, false, idEmployeeToDoTheAction);
						#endregion
					}
				}

				day = day.AddDays(1);
			}

			// The summary is refreshed once, for startDate's year only, after the loop; the early
			// returns skip this step.
			RefreshVacationsResume(idEmployees.ToString(), startDate.Year, "-1");

			return res;
		}

		/// <summary>
		/// Adds an automatic timeclock movement at dateMove. It is moved by a random number of
		/// seconds bounded by randomTime's time of day, earlier when negative is set. With
		/// checkType, it first returns without adding anything if a movement of idMovimentsType
		/// already exists between midnight and dateMove.
		/// </summary>
		public void CheckAddMovementAutomaticInsOuts(Guid idEmployees, DateTime dateMove, DateTime randomTime, Guid idMovimentsType, bool negative, bool checkType = false)
		{
			if (checkType)
			{
				List<MovementDto> movements = _logic.MovementRepository.GetList(
					new List<Guid>() { idEmployees }, dateMove.Date, dateMove, true);

				// A null list means nothing was found, so the movement is still added.
				if (movements != null)
				{
					IEnumerable<MovementDto> mmovement = movements.Where(x => x.MovimentType == idMovimentsType);
					if (mmovement != null && mmovement.Count() > 0)
						return;
				}

			}

			// Only randomTime's time of day sets the bound, so any positive value jitters, even a
			// few seconds. Example: 00:10 gives a bound of 600 seconds.
			if (randomTime.TimeOfDay.TotalMinutes > 0)
			{
				int seconds;
				if (!negative)
					seconds = MathHelper.RandomInt(0, (int)randomTime.TimeOfDay.TotalSeconds);
				else
					seconds = -MathHelper.RandomInt(0, (int)randomTime.TimeOfDay.TotalSeconds);

				dateMove = dateMove.AddSeconds(seconds);
			}

			// Marcar entrada de Ponto
			CheckMovementToAdd(idEmployees, MovementSource.Timeclock, dateMove, idMovimentsType, null, "",
					false, true, "Marcação Automática", _logic.EmployeeDetails.User.IdUsers);
		}
	}
}
