/*
 * Records an employee absence for one processing day. It finds the schedule that covers the
 * request and rejects locked days, days without a schedule and reasons whose vacation balance is
 * used up. It then clips the period to the schedule and its fixed periods, computes the absent
 * time and stores the record through the add or update helpers. After each stored record,
 * ProcessAbsencesSuccess raises alerts for unapproved records, recalculates counters, records
 * approvals and tracking requests, and can trigger a data recalculation over the original
 * requested range. The add and update helpers persist the record and attach justification files
 * read from a semicolon-separated path list, while ValidateAbsenceDuration and
 * CheckIfReasonDeleteVacationDay are standalone checks used around this flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources.Resources;
using Localization = track.resources.Resources.Localization;

namespace track.application.Logic
{
    public partial class Core
    {
        #region New methods code

        /// <summary>
        /// Stores the absence for one day. Data holds the one stored record, or up to two when the
        /// reason separates two fixed periods, and each rejection comes back as Success false with
        /// its own ErrorType. absenceDto is filled in place and its IsNew flag chooses insert or
        /// update. When consecutiveDays is true the whole-day path applies: the schedule check is
        /// skipped, and a day without a usable schedule still gets a zero-length record flagged as
        /// one whole day.
        /// </summary>
        private ResultDto<List<AbsenceDto>> ProcessSingleDayAbsence(AbsenceDto absenceDto, Guid idEmployee, DateTime absenceStart, DateTime absenceEnd, Guid idReason, string comments,
            bool consecutiveDays, string absenceJustificationPath, string portalUrl, ReasonDto reasonDto, EmployeeDto employeeDto, bool approved, bool approvedBySuperior,
            List<VacationDto> allVacations, Dictionary<DateTime, ScheduleDto> schedulesDictionary, List<WorkResumeAggregateDto> workResumeList, DateTime originalStartDate,
            DateTime originalEndDate)
        {
            // The lookup below only fixes the processing date, because the schedule itself is
            // fetched again for that date further down.
            ScheduleDto scheduleForTheDay;
            // A start at exactly midnight with an end at hh 23, mm 59 counts as a whole-day
            // request and is matched by calendar date. Seconds of the end are not compared, so
            // 23:59:00 and 23:59:59 both qualify, and the end's date is not checked against the
            // start's.
            if (absenceStart.TimeOfDay == TimeSpan.Zero && absenceEnd.Hour == 23 && absenceEnd.Minute == 59)
            {
                // Day-long absence date
                scheduleForTheDay = schedulesDictionary.Values.FirstOrDefault(x => absenceStart.Date == x.Date);
            }
            else
            {
                // Partial-day absence absence date can exceed 1 day example: 23:00 - 02:00 (night shift).
                // Using just the date will select the wrong schedule
                // Example:
                // Absence 18,19 and 20 April are full days. 
                // Absence 20 April 23:00 - 21 April 02:00 is account 3 times because it includes 3 dates
                // It considers schedules of 20,21 and 22 April
                // This is incorrect because April 20 has no absence

                // Use only date inside interval to select the schedule
                scheduleForTheDay = schedulesDictionary.Values.FirstOrDefault(x => absenceStart >= x.StartOfDay && absenceStart <= x.EndOfDay);
            }

            // Use schedule date since schedule can change DayOfProccess from HL
            DateTime dayOfProccess = scheduleForTheDay?.Date ?? absenceStart.Date;
            // Every later check uses the schedule returned here for the resolved date, replacing
            // the one found above. It may be null, and each later branch allows for that.
            scheduleForTheDay = ResolveScheduleForLeaveMarking(idEmployee, dayOfProccess, schedulesDictionary);

            // List of dates processed sent by email for aproval
            var stringDatesProccessed = DateTimeHelper.DateTimeToStringOnlyDate(dayOfProccess);

            //Check if day is locked
            var workResumeAgg = workResumeList.FirstOrDefault(x => x.WorkResume.Date == dayOfProccess);
            // The lock check runs only when a work resume exists for the processed date; without
            // one the day is treated as open. The method returns before anything is written or any
            // vacation is deleted.
            if (workResumeAgg?.WorkResume != null && CheckIfDayIsLocked(workResumeAgg.WorkResume, idEmployee, dayOfProccess))
                return new ResultDto<List<AbsenceDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.ValidatedDayCantBeChanged,
                    ErrorMessage = $"{Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges} {employeeDto.Number} - {employeeDto.Name}"
                };

            //Check if day is a working day, in this case its a holiday
            var holiday = VerifyHolidays(scheduleForTheDay?.Date ?? absenceStart, idEmployee);

            //Check if day has schedule and reason is not defined to be ignored in holidays
            if (consecutiveDays == false) //Only dont validate if we are marking whole days
                if (scheduleForTheDay == null || scheduleForTheDay.EmployeeHasSchedule == false || (scheduleForTheDay.EmployeeHasSchedule && holiday && !reasonDto.AddAbsencesOnHolidaysIfHaveSchedule))
                {
                    // Reached only for partial marking (consecutiveDays false) when the day has no
                    // schedule, the schedule says the employee has none, or the day is a holiday
                    // and the reason does not allow absences on scheduled holidays. Past this
                    // point a partial request always has a schedule with EmployeeHasSchedule set,
                    // so it always enters the next branch.
                    return new ResultDto<List<AbsenceDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.IgnoredProcessDayNoSchedule,
                        ErrorMessage = $"{Localization.Resx.TheEmployeeHasNoDefinedWorkSchedule} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }

            // Taken by every partial request and by whole-day requests on a scheduled day. The
            // time is then derived from the schedule rather than stored as a zero-length whole
            // day.
            if (scheduleForTheDay != null && scheduleForTheDay.EmployeeHasSchedule)
            {
                //Commom validations for full days or partial absences
                CheckIfReasonDeleteVacationDay(reasonDto.DeleteVacationDay, dayOfProccess, idEmployee, allVacations);

                //Get the schedule min hours of the day
                var minWorkHours = scheduleForTheDay.MinWorkHours;

                //Weekly schedule without daily min hours on a working weekday
                if (scheduleForTheDay.WeekSchedule && minWorkHours is { Hour: 0, Minute: 0, Second: 0 } && dayOfProccess.DayOfWeek != DayOfWeek.Saturday && dayOfProccess.DayOfWeek != DayOfWeek.Sunday && holiday == false)
                {
                    //Divide the weekly hours by 5
                    var minHoursByWeekDay = TimeSpan.FromMinutes(scheduleForTheDay.MinutesMinWeekWorkHours).TotalHours / 5;

                    //Add one day to the min hours, that is calculated dividing the total weekly min hours by the number of days in the week
                    minWorkHours = minWorkHours.AddHours(minHoursByWeekDay);
                }

                //Get all the non proccess task breaks
                var tsNotPorcessTaskBreaks = new TimeSpan(scheduleForTheDay.BreaksList.Where(x => x.ProccessTimeAndMovs == false).Sum(x => x.TsDuration.Ticks));

                // Adjust start and end date to schedule
                if (absenceStart < scheduleForTheDay.EntryHourDate) //If start is before schedule, adjust start to schedule
                    absenceStart = scheduleForTheDay.EntryHourDate;

                // The request is clamped into the schedule's entry and exit times. Example: with a
                // 09:00–18:00 schedule, a 07:00–20:00 request becomes 09:00–18:00, and a
                // 19:00–20:00 request becomes 18:00–18:00, which has zero length.
                if (absenceStart > scheduleForTheDay.ExitHourDate) //If start is after schedule, adjust start to the end of the schedule
                    absenceStart = scheduleForTheDay.ExitHourDate;

                // Together with the end clamp below, this keeps the end inside the entry–exit
                // range whatever the request was.
                if (absenceEnd < scheduleForTheDay.EntryHourDate) //If end is before schedule, adjust end to start of the schedule
                    absenceEnd = scheduleForTheDay.EntryHourDate;

                if (absenceEnd > scheduleForTheDay.ExitHourDate) //If end is after schedule, adjust end to the end of the schedule
                    absenceEnd = scheduleForTheDay.ExitHourDate;

                // Adjust start and end for fixes
                if (reasonDto.AdjustFixedPeriod == 1) //User want to adjust start and end according to the fixes in the schedule
                {
                    // With both fixed periods, the reason chooses between separate records per
                    // fixed period and one merged record. The separate mode returns early,
                    // skipping the vacation balance check, CalculateAbsenceTime and absenceDto.
                    if (scheduleForTheDay.Fixed1 && scheduleForTheDay.Fixed2)
                    {

                        //separar as faltas dos 2 fixos
                        if (reasonDto.SeparateFixedPeriod == 1)
                        {
                            //lista para retornar
                            List<AbsenceDto> createdAbsenceList = new List<AbsenceDto>();

                            //Estoy en los fixos externos
                            //1º Fixo
                            var tempAbsence1 = ProcessFixedPeriodAbsence(idEmployee, idReason, dayOfProccess, absenceStart, absenceEnd, scheduleForTheDay.FixedStart1Date,
                                                   scheduleForTheDay.FixedStop1Date, comments, approved, approvedBySuperior, absenceJustificationPath, originalStartDate,
                                                   originalEndDate, stringDatesProccessed, portalUrl, reasonDto.Name);
                            
                            // A null result means the request does not overlap the first fixed
                            // period or the add failed. Either way nothing is added to the list.
                            if(tempAbsence1 != null)
                                createdAbsenceList.Add(tempAbsence1);

                            //2º Fixo
                            var tempAbsence2 = ProcessFixedPeriodAbsence(idEmployee, idReason, dayOfProccess, absenceStart, absenceEnd, scheduleForTheDay.FixedStart2Date,
                                                   scheduleForTheDay.FixedStop2Date, comments, approved, approvedBySuperior, absenceJustificationPath, originalStartDate,
                                                   originalEndDate, stringDatesProccessed, portalUrl, reasonDto.Name);

                            // Success is reported even if both fixed periods yield null, in which
                            // case Data is an empty list.
                            if (tempAbsence2 != null)
                                createdAbsenceList.Add(tempAbsence2);

                            //retornar
                            return new ResultDto<List<AbsenceDto>>
                            {
                                Success = true,
                                Data = createdAbsenceList
                            };
                        }
                        else //misturar as marcacoes dos 2 fixos
                        {
                            //Estoy en los fixos externos
                            if (absenceStart < scheduleForTheDay.FixedStart1Date)
                                absenceStart = scheduleForTheDay.FixedStart1Date;


                            // The merged mode first clamps the request to the outer bounds, from
                            // the start of the first fixed period to the end of the second.
                            // Example with fixed periods 09:00–13:00 and 14:00–18:00: a request of
                            // 08:00–19:00 becomes 09:00–18:00.
                            if (absenceEnd > scheduleForTheDay.FixedStop2Date)
                                absenceEnd = scheduleForTheDay.FixedStop2Date;

                            //Estoy en el fixo interno
                            if (absenceStart > scheduleForTheDay.FixedStop1Date && absenceStart < scheduleForTheDay.FixedStart2Date)
                                absenceStart = scheduleForTheDay.FixedStart2Date;

                            // Endpoints that fall in the gap between the two fixed periods are
                            // moved out of it. With fixed periods 09:00–13:00 and 14:00–18:00, a
                            // start at 13:30 moves forward to 14:00 and an end at 13:30 moves back
                            // to 13:00.
                            if (absenceEnd < scheduleForTheDay.FixedStart2Date && absenceEnd > scheduleForTheDay.FixedStop1Date)
                                absenceEnd = scheduleForTheDay.FixedStop1Date;
                        }
                    }
                    else if (scheduleForTheDay.Fixed1)
                    {
                        // Only the first fixed period applies, so the request is clamped to it.
                        // With 09:00–13:00, a request of 08:00–15:00 becomes 09:00–13:00.
                        if (absenceStart < scheduleForTheDay.FixedStart1Date)
                            absenceStart = scheduleForTheDay.FixedStart1Date;

                        // The end is clamped here while the start is clamped above. The two clamps
                        // are independent, so a request lying entirely outside the fixed period is
                        // not rejected at this point.
                        if (absenceEnd > scheduleForTheDay.FixedStop1Date)
                            absenceEnd = scheduleForTheDay.FixedStop1Date;
                    }
                    else if (scheduleForTheDay.Fixed2)
                    {
                        // Only the second fixed period applies, so the request is clamped to its
                        // start and stop in the same way.
                        if (absenceStart < scheduleForTheDay.FixedStart2Date)
                            absenceStart = scheduleForTheDay.FixedStart2Date;

                        // The end is clamped to the stop of the second fixed period, the same way
                        // as for the first.
                        if (absenceEnd > scheduleForTheDay.FixedStop2Date)
                            absenceEnd = scheduleForTheDay.FixedStop2Date;
                    }
                }

                // Caluclate the absence time
                var resultTs = CalculateAbsenceTime(scheduleForTheDay, dayOfProccess, absenceStart, absenceEnd, tsNotPorcessTaskBreaks);

                //check if credit emplyee has days available to mark absence in vacations.
                if (reasonDto.DiscountFromVacations == 1)
                {
                    // The balance is read for the year of the processed day. If no summary exists
                    // for that year the check is skipped and the absence proceeds.
                    var vacationResumeDto = GetVacationResumeDto(idEmployee, dayOfProccess.Year);
                    if (vacationResumeDto != null)
                    {
                        // Older days count toward the balance only when approved. Example: Total
                        // 22, Older 3 approved, Used 24 gives 22 + 3 − 24 = 1 day remaining, while
                        // with Older unapproved it gives −2.
                        float olderDays = vacationResumeDto.OlderApproved ? vacationResumeDto.Older : 0;
                        // resultDays may be fractional or negative, and the thresholds below
                        // compare it against 1 and 0.
                        float resultDays = vacationResumeDto.Total + olderDays - vacationResumeDto.Used;

                        // An absence longer than half the expected hours needs at least one full
                        // day left; a shorter one needs any positive balance. Example with 8
                        // expected hours: 5 h is over 4 h and needs resultDays ≥ 1, while 3 h
                        // passes with resultDays of 0.5.
                        if (resultTs.Days > 0 || resultTs.TotalHours > (scheduleForTheDay.TsExpectedWorkHours.TotalHours / 2))
                        {
                            //more than half of the expected work hours
                            if (resultDays < 1)
                            {
                                return new ResultDto<List<AbsenceDto>>
                                {
                                    Success = false,
                                    ErrorType = ErrorType.ThereAreNoVacationDaysAvailable,
                                    ErrorMessage = $"{Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable} {employeeDto.Number} - {employeeDto.Name}"
                                };
                            }
                        }
                        else
                        {
                            // The short-absence rule rejects only a balance of zero or less, so a
                            // half day left is enough.
                            if (resultDays <= 0)
                            {
                                //up to half of the expected work hours
                                return new ResultDto<List<AbsenceDto>>
                                {
                                    Success = false,
                                    ErrorType = ErrorType.ThereAreNoVacationDaysAvailable,
                                    ErrorMessage = $"{Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable} {employeeDto.Number} - {employeeDto.Name}"
                                };
                            }
                        }
                    }
                }

                //If schedule has Tolerances the start and end dates shoudnt matter once we can mark a employee that is lacking or overdoing
                if ((scheduleForTheDay.Isento) || (scheduleForTheDay.WeekSchedule))
                {
                    //Get the middle of the schedule an put start and end in the middle
                    var middleOfTheDay = scheduleForTheDay.StartOfDay.AddTicks((scheduleForTheDay.EndOfDay.AddMinutes(1) - scheduleForTheDay.StartOfDay).Ticks / 2);

                    // For exempt or weekly schedules the stored period is recentred on the middle
                    // of the day, computed with one minute added to EndOfDay, and it keeps the
                    // calculated length. Example: StartOfDay 00:00, EndOfDay 23:59 gives a middle
                    // of 12:00, so a 2 h absence is stored as 11:00–13:00.
                    var totalSeconds = new TimeSpan(resultTs.Ticks / 2);
                    absenceStart = middleOfTheDay - totalSeconds;
                    absenceEnd = middleOfTheDay + totalSeconds;
                }

                //Insert\update the absence
                absenceDto.IdEmployees = idEmployee;
                // The processing date comes from the schedule, which can differ from the calendar
                // date of the requested start.
                absenceDto.DateOfProccess = dayOfProccess;
                absenceDto.StartDate = absenceStart;
                absenceDto.EndDate = absenceEnd;
                absenceDto.Reason = idReason;
                absenceDto.Comments = comments;
                absenceDto.Approved = approved;
                // Only the Hours and Minutes components of the TimeSpan are stored. A duration of
                // 7 h 45 min gives Hours 7 and Minutes 45.
                absenceDto.Hours = resultTs.Hours;
                absenceDto.Minutes = resultTs.Minutes;
                absenceDto.ApprovedBySuperior = approvedBySuperior;
                // The absence is marked as manually entered here, not as set by software.
                absenceDto.SetBySoftware = false;

                bool result;
                // IsNew decides insert or update. Both helpers return null on failure, and that
                // null becomes false here.
                if (absenceDto.IsNew)
                {
                    // The insert also adds the employee junction row and any attachments before
                    // returning.
                    result = AddAbsence(absenceDto, absenceJustificationPath) != null;
                }
                else
                {
                    // The update path attaches files too, but it adds no junction row.
                    result = UpdateAbsence(absenceDto, absenceJustificationPath) != null;
                }

                // If the store failed, control falls through to the generic error result at the
                // end of the method.
                if (result)
                {
                    // The success actions get the original requested range, not the clipped times,
                    // so any recalculation covers the whole request.
                    ProcessAbsencesSuccess(idEmployee, absenceDto.IdAbsences, idReason, approved, dayOfProccess, originalStartDate, originalEndDate, stringDatesProccessed, 
                        portalUrl, reasonDto.Name);
                    // Returns the same absenceDto instance that was passed in, now filled.
                    return new ResultDto<List<AbsenceDto>>
                    {
                        Success = true,
                        Data = new List<AbsenceDto> { absenceDto }
                    }; //Worked fine
                }
            }
            else if (consecutiveDays) //full day absence
            {
                // Reached only when consecutiveDays is true and the day has no usable schedule.
                // Vacation deletion still runs for such a day.
                CheckIfReasonDeleteVacationDay(reasonDto.DeleteVacationDay, dayOfProccess, idEmployee, allVacations);

                //Get the middle of the schedule an put start and end in the middle. Without a schedule, 12:00 of the day is used
                var middleOfTheDay = scheduleForTheDay != null ? scheduleForTheDay.StartOfDay + TimeSpan.FromTicks((scheduleForTheDay.EndOfDay - scheduleForTheDay.StartOfDay).Ticks / 2) : new DateTime(dayOfProccess.Year, dayOfProccess.Month, dayOfProccess.Day, 12, 0, 0);

                //Insert\update the absence
                absenceDto.IdEmployees = idEmployee;
                absenceDto.DateOfProccess = dayOfProccess;
                // Start and end both sit at the middle of the schedule span, or at 12:00 of the
                // processed day when there is none. Example: StartOfDay 08:00, EndOfDay 20:00
                // gives 14:00. Unlike the exempt case above, no extra minute is added to EndOfDay.
                absenceDto.StartDate = middleOfTheDay;
                absenceDto.EndDate = middleOfTheDay;
                absenceDto.Reason = idReason;
                absenceDto.Comments = comments;
                absenceDto.Approved = approved;
                // Zero hours and minutes with NumberDays 1 mark the record as one whole day rather
                // than a timed absence.
                absenceDto.Hours = 0;
                absenceDto.Minutes = 0;
                absenceDto.ApprovedBySuperior = approvedBySuperior;
                absenceDto.SetBySoftware = false;
                absenceDto.NumberDays = 1; //Entire day

                bool result;
                if (absenceDto.IsNew)
                {
                    // Uses the same insert helper as the timed path.
                    result = AddAbsence(absenceDto, absenceJustificationPath) != null;
                }
                else
                {
                    // Uses the same update helper as the timed path.
                    result = UpdateAbsence(absenceDto, absenceJustificationPath) != null;
                }

                if (result)
                {
                    // The same success actions run as for timed absences.
                    ProcessAbsencesSuccess(idEmployee, absenceDto.IdAbsences, idReason, approved, dayOfProccess, originalStartDate, originalEndDate, stringDatesProccessed, 
                        portalUrl, reasonDto.Name);
                    return new ResultDto<List<AbsenceDto>>
                    {
                        Success = true,
                        Data = new List<AbsenceDto> { absenceDto }
                    }; //Worked fine
                }
            }

            // Reached only when the insert or update returned null, because every other path
            // returns earlier.
            return new ResultDto<List<AbsenceDto>>
            {
                Success = false,
                ErrorType = ErrorType.Error,
                ErrorMessage = Localization.Resx.Error
            };
        }

        /// <summary>
        /// Runs four checks in order: minimum days, maximum days, minimum minutes, maximum minutes.
        /// The first failure is returned and null means every check passed, while a limit of zero
        /// or less disables its check. Durations come straight from endDate − startDate, so
        /// 09:00–17:00 on one day counts as about 0.33 days and fails a MinDuration of 1.
        /// </summary>
        private DurationValidationResult ValidateAbsenceDuration(ReasonDto reasonDto, DateTime startDate, DateTime endDate, EmployeeDto employeeDto)
        {
            TimeSpan resultTimeSpan = endDate - startDate;

            // Validate by minimum number of days
            if (reasonDto.MinDuration > 0)
            {
                // TotalDays is fractional. A range from 1 April 00:00 to 3 April 23:59 is about
                // 2.999 days, so it fails a MinDuration of 3 and also a MaxDuration of 2.
                if (resultTimeSpan.TotalDays < reasonDto.MinDuration)
                {
                    return new DurationValidationResult
                    {
                        ErrorType = ErrorType.DoNoHaveTheMinimumDaysToUseThisAbsence,
                        ErrorMessage = $"{Localization.Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Validate by maximum number of days
            if (reasonDto.MaxDuration > 0)
            {
                // The maximum is exclusive of equality, so a span of exactly MaxDuration days
                // passes.
                if (resultTimeSpan.TotalDays > reasonDto.MaxDuration)
                {
                    return new DurationValidationResult
                    {
                        ErrorType = ErrorType.MoreDaysThanPossibleWereSelectedToUseThisAbsence,
                        ErrorMessage = $"{Localization.Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Validate by minimum number of minutes
            if (reasonDto.MinDurationMinutes > 0)
            {
                // The minute limits use TotalMinutes of the same span. Example: 10:00–10:20 is 20
                // minutes and fails a MinDurationMinutes of 30.
                if (resultTimeSpan.TotalMinutes < reasonDto.MinDurationMinutes)
                {
                    return new DurationValidationResult
                    {
                        ErrorType = ErrorType.DoNoHaveTheMinimumTimeToUseThisAbsence,
                        ErrorMessage = $"{Localization.Resx.DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Validate by maximum number of minutes
            if (reasonDto.MaxDurationMinutes > 0)
            {
                // A span equal to MaxDurationMinutes passes, and only a longer one is rejected.
                if (resultTimeSpan.TotalMinutes > reasonDto.MaxDurationMinutes)
                {
                    return new DurationValidationResult
                    {
                        ErrorType = ErrorType.MoreTimeThanPossibleWereSelectedToUseThisAbsence,
                        ErrorMessage = $"{Localization.Resx.SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Callers must treat null as success.
            return null; // Validation passed
        }

        /// <summary>
        /// Stores the overlap between the request and one fixed period as its own new absence, and
        /// returns it or null. Example: request 10:00–16:00 with fixed 09:00–13:00 gives
        /// 10:00–13:00 (3 h); with fixed 14:00–18:00 it gives 14:00–16:00.
        /// </summary>
        private AbsenceDto ProcessFixedPeriodAbsence(Guid idEmployee, Guid idReason, DateTime dayOfProccess, DateTime absenceStart,
               DateTime absenceEnd, DateTime fixedStart, DateTime fixedEnd, string comments, bool approved, bool approvedBySuperior,
               string absenceJustificationPath, DateTime originalStartDate, DateTime originalEndDate, string stringDatesProccessed, string portalUrl, string reasonName)
        {
            // The later of the two starts and the earlier of the two ends form the intersection.
            var finalStartDate = fixedStart > absenceStart ? fixedStart : absenceStart;
            var finalEndDate = fixedEnd < absenceEnd ? fixedEnd : absenceEnd;

            // The strict comparison means a request that only touches the fixed period, or misses
            // it, creates nothing.
            if (finalStartDate < finalEndDate)
            {
                // Add the absence
                var createdAbsence = AddAbsence(idEmployee, idReason, dayOfProccess,
                    finalStartDate, finalEndDate,
                    finalEndDate - finalStartDate, comments, approved, false, "", approvedBySuperior, absenceJustificationPath);

                // The success actions run only when the insert returned a record, and they run
                // once per record.
                if (createdAbsence != null)
                {
                    ProcessAbsencesSuccess(idEmployee, createdAbsence.IdAbsences, idReason, approved, dayOfProccess, originalStartDate, originalEndDate, stringDatesProccessed, 
                        portalUrl, reasonName);
                    return createdAbsence;
                }
            }

            // Null covers both no overlap and a failed insert.
            return null;
        }

        /// <summary>
        /// Runs after each stored absence. It sends alerts for unapproved records, recalculates
        /// counters, records the approval and tracking request, and finally may recalculate data
        /// over startDate to endDate.
        /// </summary>
        private void ProcessAbsencesSuccess(Guid idEmployee, Guid idAbsence, Guid idReason, bool approved, DateTime dayOfProccess, DateTime startDate, DateTime endDate, 
            string listOfDates, string portalUrl, string reasonName)
        {
            // Approved absences skip alerts. Unapproved ones raise two alerts, one for each alert
            // type, both carrying a link that holds the employee id and the start date formatted
            // as yyyy-MM-dd.
            if (!approved)
            {
                string urlToAccess = "AbsencesVacations/Absences?idEmployee=" + idEmployee + "&date=" +
                    startDate.ToString("yyyy-MM-dd");
                
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, startDate, "", "", "", "", "", idAbsence, "",
                    urlToAccess, listOfDates, portalUrl, Localization.Resx.Absence, reasonName, -1, "", "", "", "", "", "");
                
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeMarkAbsences, startDate, "", "", "", "", "", idAbsence, "",
                    urlToAccess, listOfDates, portalUrl, Localization.Resx.Absence, reasonName, -1, "", "", "", "", "", "");
            }

            //Recalc employee current counter values
            RecalcEmployeeContingentValues(idEmployee, dayOfProccess, idReason);

            // The approval is recorded with the employee held in _logic.EmployeeDetails as the
            // acting user and the absence owner as the subject.
            AddOrUpdateApprovals("absences", idAbsence, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved, true, null);
            CheckTrackingRequests(idAbsence, "absences", idEmployee, approved, false, _logic.EmployeeDetails.Employee.IdEmployees);
            // Data is recalculated only when the AutomaticRecalcData parameter is set.
            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                RecalcData(idEmployee, startDate, endDate, false); //Recalc data
            }
        }

        /// <summary>
        /// Does nothing unless the reason requests deletion and the list has entries. Otherwise it
        /// deletes at most one vacation on the given day and lowers that year's used-days count by
        /// the vacation's NumberDays.
        /// </summary>
        public void CheckIfReasonDeleteVacationDay(bool deleteVacationDay, DateTime date, Guid idEmployee, List<VacationDto> vacationList)
        {
            if (deleteVacationDay)
                if (vacationList != null && vacationList.Count > 0)
                {
                    // A match is a vacation starting between the date and the end-of-day value
                    // from AppConstants.GetEndDay, or one whose processing date equals the date
                    // exactly. Only the first match is considered.
                    var todayVacation = vacationList.FirstOrDefault(x =>
                        (x.StartDate >= date &&
                         x.StartDate <=
                         AppConstants.GetEndDay(date.Date)) ||
                        x.DateOfProccess == date);
                    // Vacations shorter than one day are left in place.
                    if (todayVacation != null && todayVacation.NumberDays >= 1)
                    {
                        // The summary is changed only after the repository reports a successful
                        // delete.
                        if (_logic.VacationRepository.DeleteVacation(idEmployee, todayVacation.IdVacations))
                        {
                            #region Update Employee Vacation Resume

                            //Updates the Vacation Resume - DateChanged
                            var resumeList = _logic.CrudService.GetByColumns<VacationResumeDto>(new Dictionary<string, object>
                    {
                        { "idEmployee", idEmployee },
                        { "year", date.Year }
                    });

                            if (resumeList != null)
                            {
                                var resume = resumeList.FirstOrDefault();
                                if (resume != null)
                                {
                                    // Example: Used 10 and a vacation of NumberDays 1 leave Used
                                    // 9. Only the first summary row found for that employee and
                                    // year is changed.
                                    resume.Used -= todayVacation.NumberDays;
                                    _logic.CrudService.Update(resume);
                                }
                            }

                            #endregion
                        }
                    }
                }
        }

        #endregion

        /// <summary>
        /// Add absence to table
        /// </summary>
        /// <param name="idEmployees"></param>
        /// <param name="idReasons"></param>
        /// <param name="date"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="ts"></param>
        /// <param name="comments">More information about the absence</param>
        /// <param name="approved">Was the absence approved?</param>
        /// <param name="setBySoftware">Was his absence imported by software?</param>
        /// <param name="justify">Always absences will be created equal to '' in the table</param>
        /// <param name="approvedBySuperior">Was the absence approved by supervisor?</param>
        /// <param name="absenceJustificationPath"></param>
        /// <returns></returns>
        public AbsenceDto AddAbsence(Guid idEmployees, Guid idReasons, DateTime date, DateTime startDate, DateTime endDate, TimeSpan ts, string comments = "", bool approved = true, bool setBySoftware = false, string justify = "", bool approvedBySuperior = true, string absenceJustificationPath = "")
        {
            // Builds a new DTO from the arguments. The duration contributes only its Hours and
            // Minutes components, and NumberDays is left at its default.
            var absenceDto = new AbsenceDto
            {
                IdEmployees = idEmployees,
                DateOfProccess = date,
                StartDate = startDate,
                EndDate = endDate,
                Reason = idReasons,
                Comments = comments,
                Approved = approved,
                Hours = ts.Hours,
                Minutes = ts.Minutes,
                ApprovedBySuperior = approvedBySuperior,
                SetBySoftware = setBySoftware,
                Justify = justify
            };
            // Insertion, junction row and attachments are handled by the DTO overload.
            return AddAbsence(absenceDto, absenceJustificationPath);
        }

        /// <summary>
        /// Add absence to table
        /// </summary>
        /// <param name="absenceDto"></param>
        /// <param name="absenceJustificationPath"></param>
        /// <returns></returns>
        public AbsenceDto AddAbsence(AbsenceDto absenceDto, string absenceJustificationPath = "")
        {
            // The junction row and attachments follow only a successful add. They use
            // absenceDto.IdAbsences as it stands after the add.
            if (_logic.CrudService.Add(absenceDto))
            {
                _logic.AbsenceRepository.AddEmployeeAbsencesJunction(absenceDto.IdEmployees, absenceDto.IdAbsences);
                // Both checks skip attachment handling for an empty or null path list.
                if (absenceJustificationPath != "" && !string.IsNullOrEmpty(absenceJustificationPath))
                {
                    try
                    {
                        // Entries are split on semicolons. Any entry that is not an existing file,
                        // including an empty one left by a trailing separator, is skipped.
                        var pathSplit = absenceJustificationPath.Split(';');

                        foreach (var itemPath in pathSplit)
                        {
                            if (File.Exists(itemPath))
                            {
                                FileStream fs = new FileStream(itemPath, FileMode.Open);

                                // The whole file is read in one call into a buffer sized from the
                                // stream length cast to int.
                                Byte[] bytes = new Byte[fs.Length];
                                fs.Read(bytes, 0, (int)fs.Length);
                                fs.Close();

                                AbsencesJustificationDto absencesJustificationDto = new AbsencesJustificationDto
                                {
                                    IdAbsences = absenceDto.IdAbsences,
                                    IdEmployees = absenceDto.IdEmployees,
                                    JustificationName = Path.GetFileName(itemPath),
                                    JustificationBytes = bytes
                                };
                                // Each file becomes its own justification record linked to the
                                // absence and the employee, named after the file name without its
                                // directory.
                                _logic.CrudService.Add(absencesJustificationDto);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception while reading or storing attachments is logged and
                        // swallowed, so the absence is still returned. Files after the failing one
                        // are not attached, and the log message starts with the client id when it
                        // is set.
                        var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        var errorMessage = (_logic.ClientId != "" ? _logic.ClientId + " " : "") + "Error on " + methodName + ": " + e.Message + " | StackTrace: " + e.StackTrace;
                        AppLog.Log.Error(errorMessage,e);
                    }
                }

                // Returns the same instance that was passed in.
                return absenceDto;
            }
            return null; //Erro
        }

        /// <summary>
        /// Update absence to table
        /// </summary>
        /// <param name="idAbsences"></param>
        /// <param name="idEmployees"></param>
        /// <param name="idReasons"></param>
        /// <param name="date"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="ts"></param>
        /// <param name="comments">More information about the absence</param>
        /// <param name="approved">Was the absence approved?</param>
        /// <param name="setBySoftware">Was his absence imported by software?</param>
        /// <param name="justify">Always absences will be created equal to '' in the table</param>
        /// <param name="approvedBySuperior">Was the absence approved by supervisor?</param>
        /// <param name="absenceJustificationPath"></param>
        /// <returns></returns>
        public AbsenceDto UpdateAbsence(Guid idAbsences, Guid idEmployees, Guid idReasons, DateTime date, DateTime startDate, DateTime endDate, TimeSpan ts, string comments = "", bool approved = true, bool setBySoftware = false, string justify = "", bool approvedBySuperior = true, string absenceJustificationPath = "")
        {
            // Loads the stored record and overwrites every listed field. It returns null when no
            // record has that id.
            var absenceDto = _logic.CrudService.Get<AbsenceDto>(idAbsences);

            if (absenceDto != null)
            {
                absenceDto.IdEmployees = idEmployees;
                absenceDto.DateOfProccess = date;
                absenceDto.StartDate = startDate;
                absenceDto.EndDate = endDate;
                absenceDto.Reason = idReasons;
                absenceDto.Comments = comments;
                absenceDto.Approved = approved;
                absenceDto.Hours = ts.Hours;
                absenceDto.Minutes = ts.Minutes;
                absenceDto.ApprovedBySuperior = approvedBySuperior;
                absenceDto.SetBySoftware = setBySoftware;
                absenceDto.Justify = justify;

                // Persisting and attachment handling are delegated to the DTO overload.
                return UpdateAbsence(absenceDto, absenceJustificationPath);
            }

            return null; //Erro
        }

        /// <summary>
        /// Update absence to table
        /// </summary>
        /// <param name="absenceDto"></param>
        /// <param name="absenceJustificationPath"></param>
        /// <returns></returns>
        public AbsenceDto UpdateAbsence(AbsenceDto absenceDto, string absenceJustificationPath = "")
        {
            // A null argument or a failed update returns null. On success each listed file is
            // added as a new justification record, like on insert, but no junction row is written.
            if (absenceDto != null)
            {
                // Attachments are processed only after the update reports success.
                if (_logic.CrudService.Update(absenceDto))
                {
                    if (absenceJustificationPath != "" && !string.IsNullOrEmpty(absenceJustificationPath))
                    {
                        try
                        {
                            // Entries are split on semicolons and the same per-file handling
                            // applies as on insert.
                            var pathSplit = absenceJustificationPath.Split(';');

                            foreach (var itemPath in pathSplit)
                            {
                                if (File.Exists(itemPath))
                                {
                                    // Reads the file fully into memory before creating its
                                    // justification record.
                                    FileStream fs = new FileStream(itemPath, FileMode.Open);

                                    Byte[] bytes = new Byte[fs.Length];
                                    fs.Read(bytes, 0, (int)fs.Length);
                                    fs.Close();

                                    AbsencesJustificationDto absencesJustificationDto = new AbsencesJustificationDto
                                    {
                                        IdAbsences = absenceDto.IdAbsences,
                                        IdEmployees = absenceDto.IdEmployees,
                                        JustificationName = Path.GetFileName(itemPath),
                                        JustificationBytes = bytes
                                    };
                                    _logic.CrudService.Add(absencesJustificationDto);
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            // Logs the failure in the same format as AddAbsence and still returns
                            // the updated record.
                            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                            var errorMessage = (_logic.ClientId != ""
                                ? _logic.ClientId + " "
                                : "") + "Error on " + methodName+": " + e.Message + " | StackTrace: " + e.StackTrace;
                            AppLog.Log.Error(errorMessage, e);
                        }
                    }

                    // Returns the same instance that was passed in.
                    return absenceDto;
                }
            }

            return null; //Erro
        }

        /// <summary>
        /// Failure details returned by ValidateAbsenceDuration. An instance exists only when a
        /// check failed.
        /// </summary>
        public class DurationValidationResult
        {
            public ErrorType ErrorType { get; set; }
            public string ErrorMessage { get; set; }
        }
    }
}
