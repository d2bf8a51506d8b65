/*
 * Generates automatic clock movements for employees and keeps their contingent balances up to
 * date. CheckAutomaticInsOuts walks each automatic in/out rule one day at a time, from its stored
 * LastRun up to the present. On each qualifying day it adds movements through
 * CheckAddMovementAutomaticInsOuts, can call RecalcData, and then saves the advanced LastRun.
 * CalcEmployeeContingent computes a balance for each contingent active on a date, using
 * ResolveEmployeeContingentValuePeriod to find the value period and
 * EmployeeContingentValueOverlapsPeriod to find an existing value row to update.
 * DeleteEmployeeContingent and RecalcEmployeeContingentValues change the used days or hours tied
 * to an absence reason: the first subtracts from the stored figure, the second recounts the
 * absences.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Constants;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Models;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Processes the automatic in/out rules for one employee when an id is given, otherwise for
        /// whatever the repository returns for an empty id list. It always returns true, even when
        /// an exception cut the run short, so callers cannot use the result to detect failure.
        /// </summary>
        public bool CheckAutomaticInsOuts( Guid? idEmployees = null)
        {
            // A single try covers every rule. Any exception logs, stops the run and skips the
            // remaining rules, and the current rule's advanced LastRun is not saved, so its days
            // are visited again on the next call.
            try
            {
                var listIdsEmployees = new List<Guid>();
                // With no id the list stays empty, and the repository call below decides which
                // rules are due.
                if (idEmployees != null) listIdsEmployees.Add(idEmployees.Value);
                var employeeAutomaticInOutDtoList = _logic.EmployeeRepository.GetEmployeeAutomaticInOutListDtoToProcess(listIdsEmployees);

                if (employeeAutomaticInOutDtoList != null)
                    foreach (var employeeAutomaticInOut in employeeAutomaticInOutDtoList)
                    {
                        AppLog.Log.Debug(JsonConvert.SerializeObject(employeeAutomaticInOut));

                        // LastRun holds the last day already handled, so work starts on the
                        // following day. The next loop, which has no comment slot of its own, then
                        // moves LastRun forward one day at a time until it reaches at least
                        // BeginDate minus one day. EndDate is normalised with GetEndDay so that it
                        // and LastRun are compared on the same footing.
                        employeeAutomaticInOut.LastRun = employeeAutomaticInOut.LastRun.AddDays(1).GetEndDay();
                        employeeAutomaticInOut.EndDate = employeeAutomaticInOut.EndDate.GetEndDay();
                        while (employeeAutomaticInOut.LastRun < employeeAutomaticInOut.BeginDate.AddDays(-1)) employeeAutomaticInOut.LastRun = employeeAutomaticInOut.LastRun.AddDays(1);

                        // Each pass handles the day in LastRun. A day is processed only while
                        // LastRun is earlier than the current time and not past EndDate, so a day
                        // whose LastRun value is still in the future waits for a later run.
                        while (employeeAutomaticInOut.LastRun < DateTime.Now &&
                                employeeAutomaticInOut.LastRun <= employeeAutomaticInOut.EndDate)
                        {
                            // Holidays and vacation days add nothing, but LastRun still advances
                            // past them at the bottom of the loop, so they are never revisited.
                            var isHoliday = VerifyHolidays(employeeAutomaticInOut.LastRun, employeeAutomaticInOut.IdEmployee.ToString());
                            var isVacation = IsEmployeeOnVacations(employeeAutomaticInOut.IdEmployee.ToString(), employeeAutomaticInOut.LastRun, out _);
                            if (!isHoliday && !isVacation)
                            {

                                string dayOfWeekNumber = string.Empty;
                                bool runToday = false;

                                // Converts the day to the digit used in DaysToRepeat, counting
                                // Sunday as 1 through Saturday as 7. For example, a Wednesday
                                // becomes "4", and the rule fires only if "4" appears in
                                // DaysToRepeat.
                                switch (employeeAutomaticInOut.LastRun.DayOfWeek.ToString())
                                {
                                    case "Sunday":
                                        dayOfWeekNumber = "1";
                                        break;
                                    case "Monday":
                                        dayOfWeekNumber = "2";
                                        break;
                                    case "Tuesday":
                                        dayOfWeekNumber = "3";
                                        break;
                                    case "Wednesday":
                                        dayOfWeekNumber = "4";
                                        break;
                                    case "Thursday":
                                        dayOfWeekNumber = "5";
                                        break;
                                    case "Friday":
                                        dayOfWeekNumber = "6";
                                        break;
                                    case "Saturday":
                                        dayOfWeekNumber = "7";
                                        break;

                                };

                                if (employeeAutomaticInOut.DaysToRepeat.Contains(dayOfWeekNumber)) runToday = true;
                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "runToday: " + runToday);
                                if (runToday)
                                {

                                    // only proceed if the employee has movements for this day from another device

                                    var proceed = true;
                                    // When this flag is set, the day is skipped unless at least
                                    // one of the employee's movements between midnight and LastRun
                                    // comes from a device other than AppIdentifiers.idDevices. No
                                    // movements, or movements only from that device, leave proceed
                                    // false.
                                    if (employeeAutomaticInOut.OnlyAddIfHaveMovements)
                                        {
                                            proceed = false;
                                            var employeeMovements = _logic.MovementRepository.GetList(
                                                    new List<Guid>() { employeeAutomaticInOut.IdEmployee },
                                                    employeeAutomaticInOut.LastRun.Date,
                                                    employeeAutomaticInOut.LastRun,
                                                    true);
                                            
                                            if (employeeMovements != null && employeeMovements.Count > 0)
                                            {
                                                foreach (var employeeMovement in employeeMovements)
                                                {
                                                    if (employeeMovement.Device != AppIdentifiers.idDevices)
                                                    {
                                                        proceed = true;
                                                        break;
                                                    }
                                                }
                                            }

                                        }
                                    if (proceed)
                                    {
                                        AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "Run today");
                                        // A value of 1 takes the times from the employee's
                                        // schedule for the day. Any other value uses the rule's
                                        // fixed Time and MovimentType.
                                        if (employeeAutomaticInOut.AccordingToSchedule == 1)
                                        {
                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "accordingToSchedule");
                                            // tem de ter horario
                                            var scheduleDictionary = GetSchedulesDictionary(
                                                                        employeeAutomaticInOut.IdEmployee, 
                                                                        employeeAutomaticInOut.LastRun.Date, 
                                                                        employeeAutomaticInOut.LastRun);
                                            // The dictionary is read by the day's date, and a day
                                            // with no entry throws into the outer catch. Movements
                                            // are added only when a schedule exists, the employee
                                            // has one, and the day is not marked Isento.
                                            var schedule = scheduleDictionary[employeeAutomaticInOut.LastRun.Date]; 
                                            if(schedule != null && schedule.EmployeeHasSchedule && !schedule.Isento)
                                            {
                                                AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "has schedule: " + schedule.IdSchedules);
                                                // Adds the work entry at the schedule's entry time
                                                // and the work exit at its exit time, each with the
                                                // rule's RandomTime. The fifth argument is true for
                                                // entry-type movements, matching the non-schedule
                                                // branch where it comes from IsEntryMovement.
                                                if (employeeAutomaticInOut.AddEntryExitMovements)
                                                {
                                                    CheckAddMovementAutomaticInsOuts(
                                                        employeeAutomaticInOut.IdEmployee,
                                                        schedule.EntryHourDate,
                                                        employeeAutomaticInOut.RandomTime,
                                                        AppIdentifiers.idMovimentsTypeEntryWork,
                                                        true,
                                                        true);


                                                    CheckAddMovementAutomaticInsOuts(
                                                        employeeAutomaticInOut.IdEmployee,
                                                        schedule.ExitHourDate,
                                                        employeeAutomaticInOut.RandomTime,
                                                        AppIdentifiers.idMovimentsTypeExitWork,
                                                        false,
                                                        true);
                                                }
                                                if (employeeAutomaticInOut.AddBreakMovements)
                                                {
                                                    foreach (var breakTime in schedule.BreaksList)
                                                    {
                                                        // Breaks whose ProccessTimeAndMovs flag is set are
                                                        // left alone. For every other break, an
                                                        // exit-for-break and an entry-after-break movement
                                                        // are added.
                                                        if (!breakTime.ProccessTimeAndMovs)
                                                        {
                                                            var beginBreakAdd = breakTime.EntryHourDate;
                                                            var endBreakAdd = breakTime.ExitHourDate;

                                                            // When the break is shorter than its allowed
                                                            // interval, the start is shifted by a random number
                                                            // of minutes within the slack. For example, a
                                                            // 12:00–14:00 window with a one-hour duration gives
                                                            // a slack of 60 minutes; a draw of 37 yields a 12:37
                                                            // exit and a 13:37 return. Otherwise the window's
                                                            // own bounds are used.
                                                            if (breakTime.TsDuration < breakTime.TsInterval)
                                                            {
                                                                var minutes = MathHelper.RandomInt(0,(int)(breakTime.ExitHourDate - breakTime.EntryHourDate - breakTime.TsDuration).TotalMinutes);
                                                                beginBreakAdd = breakTime.EntryHourDate.AddMinutes(minutes);
                                                                endBreakAdd = beginBreakAdd.Add(breakTime.TsDuration);
                                                            }
                                                            CheckAddMovementAutomaticInsOuts(
                                                                        employeeAutomaticInOut.IdEmployee,
                                                                        beginBreakAdd,
                                                                        employeeAutomaticInOut.RandomTime,
                                                                        AppIdentifiers.idMovimentsTypeExitForBreak, false, false);

                                                            CheckAddMovementAutomaticInsOuts(
                                                                        employeeAutomaticInOut.IdEmployee,
                                                                        endBreakAdd,
                                                                        employeeAutomaticInOut.RandomTime,
                                                                        AppIdentifiers.idMovimentsTypeEntryAfterBreak, true, false);
                                                        }
                                                    }


                                                }

                                                // automatically recalc all data
                                                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                                {
                                                    string idCostCenters = string.Empty;
                                                    // Recalculates only this employee and only the
                                                    // processed day, from midnight up to LastRun. An
                                                    // empty cost-centre string is passed and the other
                                                    // optional filters are null.
                                                    RecalcData(null, idCostCenters, employeeAutomaticInOut.LastRun.Date, employeeAutomaticInOut.LastRun, true, null, new List<Guid> { employeeAutomaticInOut.IdEmployee });

                                                }

                                            }

                                        }
                                        else
                                        {

                                            AppLog.Log.Debug((_logic.UseCloud ? _logic.ClientId + " " : "") + "not accordingToSchedule");
                                            // Time is expected as hours and minutes with optional
                                            // seconds, split on colons. For example, "08:30" gives
                                            // 8, 30 and 0, producing a movement at 08:30 on the
                                            // processed day. With fewer than two parts the day
                                            // adds nothing and does not recalculate, and
                                            // non-numeric parts throw into the outer catch.
                                            string[] time = employeeAutomaticInOut.Time.Split(':');
                                            if (time.Length >= 2)
                                            {
                                                int hour = Convert.ToInt32(time[0]);
                                                int minutes = Convert.ToInt32(time[1]);
                                                int seconds = (time.Length > 2) ? Convert.ToInt32(time[2]) : 0;
                                                var dt = employeeAutomaticInOut.LastRun.Date;
                                                dt = dt.Add(new TimeSpan(hour, minutes, seconds));

                                                // The movement type comes from the rule. Whether it
                                                // is treated as an entry is derived from that type
                                                // rather than stored separately.
                                                CheckAddMovementAutomaticInsOuts(
                                                            employeeAutomaticInOut.IdEmployee,
                                                            dt,
                                                            employeeAutomaticInOut.RandomTime,
                                                            employeeAutomaticInOut.MovimentType,
                                                            DomainLogicHelper.IsEntryMovement(employeeAutomaticInOut.MovimentType),
                                                            false
                                                            );


                                                // automatically recalc all data
                                                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                                                {
                                                    string idCostCenters = string.Empty;
                                                    RecalcData(null, idCostCenters, employeeAutomaticInOut.LastRun.Date, employeeAutomaticInOut.LastRun, true, null, new List<Guid> { employeeAutomaticInOut.IdEmployee });

                                                }
                                            }



                                        }
                                    }

                                }
                            }
                            // Advances to the next day whether or not anything was added, which is
                            // what lets skipped days count as done.
                            employeeAutomaticInOut.LastRun = employeeAutomaticInOut.LastRun.AddDays(1);
                        }
                        // The loop exits one day past the last day it visited, so this steps back
                        // and LastRun again names the last day handled. If the loop never ran, the
                        // earlier one-day step is undone, and only the time-of-day normalisation
                        // and any BeginDate catch-up remain.
                        employeeAutomaticInOut.LastRun = employeeAutomaticInOut.LastRun.AddDays(-1);
                        // Persists the advanced LastRun so the next run resumes after it. This
                        // happens once per rule, after all of its days.
                        _logic.CrudService.Update(employeeAutomaticInOut);
                    }

            }
            catch (Exception e) {
                AppLog.Log.Error("", e);
            }
            return true;
        }
        /// <summary>
        /// Parses the text id into a Guid, which throws on malformed input since this overload has
        /// no catch, and delegates to the Guid overload.
        /// </summary>
        public void CalcVacationsResume(string idEmployee, int year)
        {
            CalcVacationsResume(Guid.Parse(idEmployee), year);
        }

        /// <summary>
        /// Recomputes the stored value row of each contingent that is active on dateCalc. When no
        /// list is passed, the employee's contingents are loaded. A contingent is active when
        /// dateCalc falls within its start and end dates, compared by date only and inclusive on
        /// both ends.
        /// </summary>
        public void CalcEmployeeContingent(EmployeeDto employee, List<EmployeeContingentDto> employeeContingents, DateTime dateCalc)
        {
            try
            {
                // This load uses employee.IdEmployees, as do the calculations for types 2 to 5
                // below, so those paths need a non-null employee.
                if (employeeContingents == null)
                {
                    var listIds = new List<Guid>();
                    listIds.Add(employee.IdEmployees);
                    employeeContingents = _logic.EmployeeRepository.GetEmployeeContingentListDto(listIds);
                }
                
                foreach (var employeeContingent in employeeContingents)
                {
                    var startDate = employeeContingent.StartDate;
                    var endDate = employeeContingent.EndDate;
                    var valueType = employeeContingent.CalcValues;
                    var fixedValue = employeeContingent.FixedValue;
                    var idEmployeesContingent = employeeContingent.IdEmployeesContingent;
                    var idContingent = employeeContingent.IdContingent;

                    if (dateCalc.Date >= startDate.Date
                        && dateCalc.Date <= endDate.Date)
                    {
                        bool isNew = true;
                        EmployeeContingentValueDto employeeContingentValue = null;
                        // Works out the value period that contains dateCalc. All resume queries
                        // and new rows below use this period, except for types 5 and 6.
                        ResolveEmployeeContingentValuePeriod(
                            employeeContingent,
                            dateCalc,
                            out var startDateValues,
                            out var endDateValues);

                        // Looks for an existing value row to update instead of adding a duplicate.
                        // For type 6, a row matches only if it starts on dateCalc's date. For
                        // every other type, the first row whose dates overlap the resolved period
                        // is used.
                        var valuesList = _logic.EmployeeRepository.GetEmployeeContingentDtoByEmployeesContingent(idEmployeesContingent);
                        if (valuesList != null
                            && valuesList.Count > 0)
                        {
                            foreach(var val in valuesList)
                            {
                                if (valueType == 6)
                                {
                                    if (dateCalc.Date == val.StartDate.Date)
                                    {
                                        employeeContingentValue = val;
                                        isNew = false;
                                        break;
                                    }

                                    continue;
                                }

                                if (EmployeeContingentValueOverlapsPeriod(
                                    val.StartDate,
                                    val.EndDate,
                                    startDateValues,
                                    endDateValues))
                                {
                                    employeeContingentValue = val;
                                    isNew = false;
                                    break;
                                }
                            }
                        }
                        // The balance starts at 0, so a CalcValues outside 1 to 6 still writes a
                        // row with a zero balance through the non-6 branch below.
                        var balance = 0f;

                        if(valueType == 1) //Fixed value
                        {
                            balance = fixedValue;
                        } 
                        else if(valueType == 2) //Sunday Hours
                        {
                            // Sums the extra-hours minutes of Sunday resumes within the period.
                            // For example, two Sundays with 90 and 30 extra minutes give 120,
                            // which becomes 2.0 hours.
                            var weekendResumes = _logic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[]
                                {
                                    CrudFilter.In("IdEmployee", new List<Guid>{employee.IdEmployees}),
                                    CrudFilter.Between("Date", startDateValues, endDateValues)
                                }, new CrudOrderBy[]
                                {
                                    CrudOrderBy.Ascending("IdEmployee"),
                                    CrudOrderBy.Ascending("Date")
                                });

                            if(weekendResumes != null)
                            {
                                foreach(var resume in weekendResumes)
                                {
                                    if(resume.Date.DayOfWeek == DayOfWeek.Sunday)
                                    {
                                        balance += Convert.ToSingle(resume.ExtraHoursTimeSpan.TotalMinutes);
                                    }
                                }
                            }
                            // Sums are kept in minutes and converted to hours.
                            if (balance != 0)
                                balance = balance / 60;
                        }
                        else if (valueType == 3) //Extra Hours Weekdays, Holidays
                        {
                            var weekendAndHolidayHoursResumes = _logic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[]
                                {
                                    CrudFilter.In("IdEmployee", new List<Guid>{employee.IdEmployees}),
                                    CrudFilter.Between("Date", startDateValues, endDateValues)
                                }, new CrudOrderBy[]
                                {
                                    CrudOrderBy.Ascending("IdEmployee"),
                                    CrudOrderBy.Ascending("Date")
                                });

                            if (weekendAndHolidayHoursResumes != null)
                            {
                                foreach (var resume in weekendAndHolidayHoursResumes)
                                {
                                    // Counts extra minutes on Monday to Friday plus any resume
                                    // flagged as a holiday, so a holiday on a weekend day also
                                    // counts. The total is converted to hours the same way as type
                                    // 2.
                                    if(resume.Date.DayOfWeek == DayOfWeek.Monday
                                        || resume.Date.DayOfWeek == DayOfWeek.Tuesday
                                        || resume.Date.DayOfWeek == DayOfWeek.Wednesday
                                        || resume.Date.DayOfWeek == DayOfWeek.Thursday
                                        || resume.Date.DayOfWeek == DayOfWeek.Friday
                                        || resume.IsHoliday)
                                    {
                                        balance += Convert.ToSingle(resume.ExtraHoursTimeSpan.TotalMinutes);
                                    }
                                }
                            }
                            if (balance != 0)
                                balance = balance / 60;
                        }
                        else if (valueType == 4) //Extra Hours
                        {
                            var extraHoursResumes = _logic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[]
                                {
                                    CrudFilter.In("IdEmployee", new List<Guid>{employee.IdEmployees}),
                                    CrudFilter.Between("Date", startDateValues, endDateValues)
                                }, new CrudOrderBy[]
                                {
                                    CrudOrderBy.Ascending("IdEmployee"),
                                    CrudOrderBy.Ascending("Date")
                                });

                            if (extraHoursResumes != null)
                            {
                                foreach (var resume in extraHoursResumes)
                                {
                                    // Adds the extra minutes of every resume in the period,
                                    // regardless of the day.
                                    balance += Convert.ToSingle(resume.ExtraHoursTimeSpan.TotalMinutes);
                                }
                            }
                            if (balance != 0)
                                balance = balance / 60;
                        }
                        else if (valueType == 5)
                        {
                            // Type 5 ignores the period length and reads the whole calendar month
                            // before the month of the period start. For example, a period starting
                            // on 15 March reads 1 February through the last second of February.
                            var previousMonthDate = startDateValues.AddMonths(-1);
                            previousMonthDate = new DateTime(previousMonthDate.Year, previousMonthDate.Month, 1);
                            var monthlyResumes = _logic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[]
                                {
                                    CrudFilter.In("IdEmployee", new List<Guid>{employee.IdEmployees}),
                                    CrudFilter.Between("Date", previousMonthDate, previousMonthDate.AddMonths(1).AddSeconds(-1))
                                }, new CrudOrderBy[]
                                {
                                    CrudOrderBy.Ascending("IdEmployee"),
                                    CrudOrderBy.Ascending("Date")
                                });

                            // Per resume, minimum work minutes go into monthWorkedTime. Effective
                            // minutes, plus extra minutes not yet approved, go into
                            // monthExtraTime. Each figure is truncated to whole minutes before
                            // adding.
                            var monthWorkedTime = 0;
                            var monthExtraTime = 0;
                            if (monthlyResumes != null)
                            {
                                foreach (var resume in monthlyResumes)
                                {
                                    monthWorkedTime += (int)resume.MinWorkHoursTimeSpan.TotalMinutes;
                                    monthExtraTime += (int)resume.EfectiveWorkHoursTimeSpan.TotalMinutes;

                                    if (!resume.ExtraHoursAproved)
                                    {
                                        monthExtraTime += (int)resume.ExtraHoursTimeSpan.TotalMinutes;
                                    }
                                }

                            }

                            // The surplus is clamped to the range 0 to 420 minutes before
                            // conversion, so the balance is at most 7.0. For example, 9,600 worked
                            // and 9,900 credited minutes give 300, which becomes 5.0 hours.
                            balance = monthExtraTime - monthWorkedTime;
                            if (balance < 0) balance = 0;
                            if (balance > 420) balance = 420;
                            if (balance > 0)
                                balance = balance / 60;
                        }
                        else if (valueType == 6)
                        {
                            // Type 6 writes its own row and skips the common save below. Its
                            // balance becomes fixedValue only when the movement checks pass;
                            // otherwise it stays 0.
                            if (employee != null)
                            {
                                var costCenterFixed = employee.FixedCostCenter;
                                var listCostCenters = new List<Guid>();
                                // A fixed cost centre uses employee.IdCostCenter directly, which
                                // must then have a value. Otherwise every cost-centre assignment
                                // of the employee is collected. With no cost centres at all, the
                                // contingent gets no new value.
                                if (costCenterFixed)
                                {
                                    listCostCenters.Add(employee.IdCostCenter.Value);
                                }
                                else
                                {
                                    var employeeCostCenters = _logic.EmployeeRepository.GetEmployeeCostCenterListDto(new List<Guid> { employee.IdEmployees });
                                    if (employeeCostCenters != null && employeeCostCenters.Count > 0)
                                    {
                                        foreach (var empCC in employeeCostCenters)
                                        {
                                            listCostCenters.Add(empCC.IdCostCenter);
                                        }
                                    }
                                }

                                if (listCostCenters.Count > 0)
                                {
                                    // Looks back 90 days from dateCalc, but not before the
                                    // contingent's start.
                                    var datePeriod = dateCalc.Date.AddDays(-90);
                                    if (datePeriod < startDate)
                                        datePeriod = startDate;
                                    // If any contingent in the list starts inside the look-back
                                    // window, the method returns, and no later contingent in the
                                    // list is processed. The current contingent is in the list
                                    // too, so within its first 90 days datePeriod equals its
                                    // StartDate and this return is taken.
                                    if (employeeContingents.Any(x => x.StartDate >= datePeriod && x.StartDate <= dateCalc))
                                    {
                                        return;
                                    }

                                    var movements = _logic.MovementRepository.GetAggregateList(new Models.MovementAggregateFilter
                                    {
                                        EmployeeIds = new List<Guid> { employee.IdEmployees },
                                        StartDate = datePeriod,
                                        EndDate = dateCalc.GetEndDay()
                                    });

                                    // Grants the value only when there are movements in the window
                                    // and none of them were made on a device assigned to one of
                                    // the employee's cost centres.
                                    if (movements != null && movements.Count > 0 && movements.Where(m => listCostCenters.Contains(m.Device.IdCostCenterAffectation)).ToList().Count == 0)
                                    {
                                        // The first returned movement must fall before the end of
                                        // the window's first day, so that movement activity
                                        // reaches back to the start of the window.
                                        if (movements[0].Movement.Date < datePeriod.AddDays(1))
                                        {
                                            balance = fixedValue;
                                            // An existing row gets the new balance but keeps its
                                            // dates. A new row starts on dateCalc and ends at the
                                            // resolved period end.
                                            if (!isNew)
                                            {
                                                employeeContingentValue.BalanceDays = balance;
                                                employeeContingentValue.BalanceHours = balance;
                                                _logic.CrudService.Update(employeeContingentValue);
                                            }
                                            else
                                            {
                                                employeeContingentValue = new EmployeeContingentValueDto
                                                {
                                                    IdContingent = idContingent,
                                                    IdEmployees = employee.IdEmployees,
                                                    IdEmployeesContingent = idEmployeesContingent,
                                                    StartDate = dateCalc,
                                                    EndDate = endDateValues,
                                                    BalanceDays = balance,
                                                    BalanceHours = balance,
                                                };
                                                _logic.CrudService.Add(employeeContingentValue);
                                            }
                                        }
                                    }
                                }
                            }
                            // Because balance is only set on the granting path, an existing type-6
                            // row is deleted whenever the checks fail. It is also deleted when
                            // fixedValue is 0, even right after being updated.
                            if(balance == 0 && !isNew)
                            {
                                _logic.CrudService.Delete<EmployeeContingentValueDto>(employeeContingentValue.IdEmployeesContingentValues);
                            }
                        }


                        if (valueType != 6)
                        {
                            if (!isNew)
                            {
                                employeeContingentValue.BalanceDays = balance;
                                employeeContingentValue.BalanceHours = balance;
                                // Rows flagged Manual == 1 keep their own dates and only receive
                                // the new balance. Other rows are realigned to the resolved
                                // period.
                                if(employeeContingentValue.Manual != 1)
                                {
                                    employeeContingentValue.StartDate = startDateValues;
                                    employeeContingentValue.EndDate = endDateValues;
                                }
                                _logic.CrudService.Update(employeeContingentValue);
                            }
                            else
                            {
                                // BalanceDays and BalanceHours always receive the same number.
                                // Whether it means days or hours depends on the contingent type.
                                employeeContingentValue = new EmployeeContingentValueDto
                                {
                                    IdContingent = idContingent,
                                    IdEmployees = employee.IdEmployees,
                                    IdEmployeesContingent = idEmployeesContingent,
                                    StartDate = startDateValues,
                                    EndDate = endDateValues,
                                    BalanceDays = balance,
                                    BalanceHours = balance,
                                };
                                _logic.CrudService.Add(employeeContingentValue);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Logs and swallows the exception. Contingents after the failing one are not
                // processed.
                AppLog.Log.Error("", e);

            }
            
        }

        /// <summary>
        /// Turns the contingent's Period code into the value period containing dateCalc. Code 6
        /// uses the calendar year and code 7 the contingent's full range. Codes 1 to 5 use steps of
        /// 1, 2, 3, 6 and 12 months from the contingent's start, and any other code falls back to
        /// one month.
        /// </summary>
        private static void ResolveEmployeeContingentValuePeriod(
            EmployeeContingentDto employeeContingent,
            DateTime dateCalc,
            out DateTime startDateValues,
            out DateTime endDateValues)
        {
            var startDateCalc = employeeContingent.StartDate.Date;
            var endDateCalc = employeeContingent.EndDate;
            var valuePeriod = employeeContingent.Period;


            // The calendar year of dateCalc, trimmed to the contingent's own dates. For example, a
            // contingent starting on 1 April, with dateCalc later that year, gives 1 April to the
            // end of 31 December, or the contingent's end if that is earlier.
            if (valuePeriod == 6)
            {
                startDateValues = new DateTime(dateCalc.Year, 1, 1);
                endDateValues = new DateTime(dateCalc.Year, 12, 31).GetEndDay();

                if (startDateValues < startDateCalc)
                {
                    startDateValues = startDateCalc;
                }

                if (endDateValues > endDateCalc)
                {
                    endDateValues = endDateCalc;
                }

                return;
            }

            // The whole contingent range is one period, with the start truncated to its date and
            // the end kept as stored.
            if (valuePeriod == 7)
            {
                startDateValues = startDateCalc;
                endDateValues = endDateCalc;
                return;
            }

            var addMonths = 1;
            switch (valuePeriod)
            {
                case 1:
                    addMonths = 1;
                    break;
                case 2:
                    addMonths = 2;
                    break;
                case 3:
                    addMonths = 3;
                    break;
                case 4:
                    addMonths = 6;
                    break;
                case 5:
                    addMonths = 12;
                    break;
                default:
                    addMonths = 1;
                    break;
            }

            startDateValues = startDateCalc;
            // Steps forward until the step that ends one second before the next start reaches
            // dateCalc. For example, with 3 months, a start of 10 January and dateCalc on 20 May,
            // the loop moves once to 10 April, giving 10 April to 9 July 23:59:59. Each step adds
            // to the previous start, so a start on the 31st becomes the 28th or 29th after
            // February and stays there.
            while (startDateValues.AddMonths(addMonths).AddSeconds(-1) < dateCalc)
            {
                startDateValues = startDateValues.AddMonths(addMonths);
            }

            endDateValues = startDateValues.AddMonths(addMonths).AddSeconds(-1);

            // The period never runs past the contingent's end. When dateCalc precedes the start,
            // the loop does not run and the first step is returned.
            if (endDateValues > endDateCalc)
            {
                endDateValues = endDateCalc;
            }
        }

        /// <summary>
        /// Treats both ranges as closed and compares dates only, so ranges that merely share a
        /// single day count as overlapping. For example, 1–31 January and 31 January–30 April
        /// overlap.
        /// </summary>
        private static bool EmployeeContingentValueOverlapsPeriod(
            DateTime valueStart,
            DateTime valueEnd,
            DateTime periodStart,
            DateTime periodEnd)
        {
            return valueStart.Date <= periodEnd.Date && valueEnd.Date >= periodStart.Date;
        }

        /// <summary>
        /// Gives back the contingent usage of an absence being removed, for reasons whose
        /// NeedContingent is 1. It adjusts the stored used figures rather than recounting; compare
        /// RecalcEmployeeContingentValues. The ids are parsed with Guid.Parse, so malformed ids
        /// throw into the catch and nothing changes.
        /// </summary>
        public void DeleteEmployeeContingent(string idReasons, string idEmployee, DateTime startDate, DateTime endDate, bool diasSeguidos)
        {
            try
            {
                var reason = _logic.AuxiliarTables.Reasons.Where(x => x.IdReasons == Guid.Parse(idReasons)).FirstOrDefault();
                if (reason != null && reason.NeedContingent == 1)
                {
                    // Only value rows selected by startDate are adjusted. The matching ones are
                    // those whose contingent is linked to the reason.
                    var employeeContingentValues = _logic.EmployeeRepository.GetEmployeeContingentValuesByDate(Guid.Parse(idEmployee), startDate);
                    foreach (var reasonContingent in _logic.CrudService.GetByColumn<ReasonContingentDto>(Guid.Parse(idReasons), "idReasons"))
                    {
                        var auxContingents = employeeContingentValues.Where(x => x.IdContingent == reasonContingent.IdContingent).ToList();
                        if (auxContingents.Count > 0)
                        {
                            foreach (var contingent in auxContingents)
                            {
                                // Day-based rows get back exactly one day per call, whatever the
                                // length of the absence range. Each row is re-read before the
                                // update.
                                if(contingent.DaysOrHours == 1)
                                {
                                    var contingentD = _logic.CrudService.Get<EmployeeContingentValueDto>(contingent.IdEmployeesContingentValues);
                                    if (contingentD != null)
                                    {
                                        contingentD.UsedDays = contingentD.UsedDays - 1;
                                        _logic.CrudService.Update(contingentD);
                                    }
                                }
                                else
                                {
                                    double hours = 0;

                                    var dayOfAbsence = startDate;
                                    // Seven hours is the amount credited per day when diasSeguidos
                                    // is set, in place of a schedule-based figure.
                                    var dayDefault = new TimeSpan(7, 00, 00);

                                    // Each step keeps startDate's time of day. The last day is
                                    // therefore counted only if that time is not later than
                                    // endDate's.
                                    while (dayOfAbsence <= endDate)
                                    {
                                        var schedule = GetScheduleFromDate(idEmployee, dayOfAbsence);

                                        // Without diasSeguidos, only days the employee has a
                                        // schedule for count, and holidays are skipped. With it,
                                        // every day in the range counts, holidays included.
                                        if (schedule.EmployeeHasSchedule || diasSeguidos)
                                        {

                                            if (VerifyHolidays(dayOfAbsence, idEmployee) && !diasSeguidos)
                                            {
                                                dayOfAbsence = dayOfAbsence.AddDays(1);
                                                continue;
                                            }

                                            var startHour = startDate;
                                            var endHour = endDate;
                                            var totalTime = new TimeSpan(00, 00, 00);
                                            if (!diasSeguidos)
                                            {
                                                // The absence time for the day comes from the
                                                // schedule and the full absence bounds.
                                                totalTime = CalculateAbsenceTime(schedule, dayOfAbsence, startHour, endHour, new TimeSpan(0, 0, 0));
                                            }
                                            else {
                                                totalTime = dayDefault;
                                            }
                                            // Any whole days in the result are dropped, so for
                                            // example 1 day 3 hours counts as 3 hours.
                                            if (totalTime.Days >= 1)
                                                totalTime = totalTime.Subtract(new TimeSpan(totalTime.Days, 0, 0, 0));

                                            hours += totalTime.TotalHours;
                                        }
                                        
                                        dayOfAbsence = dayOfAbsence.AddDays(1);
                                    }

                                    var contingentH = _logic.CrudService.Get<EmployeeContingentValueDto>(contingent.IdEmployeesContingentValues);
                                    if (contingentH != null)
                                    {
                                        // Subtracts the summed hours from the freshly loaded row.
                                        // For example, three diasSeguidos days return 21 hours.
                                        contingentH.UsedHours = (float)(contingentH.UsedHours - hours);
                                        _logic.CrudService.Update(contingentH);
                                    }

                                }
                            }
                        }
                    }
                }
            }catch(Exception e)
            {
                // Logs and swallows the exception. Rows already updated before the failure stay
                // updated.
                AppLog.Log.Error("", e);
            }
        }

        /// <summary>
        /// Recomputes from scratch the usage of the employee's contingent values linked to a
        /// reason. Only values whose range contains date are recomputed, and only absences carrying
        /// that reason are counted.
        /// </summary>
        public void RecalcEmployeeContingentValues(Guid idEmployees, DateTime date, Guid idReasons)
        {
            try
            {
                var employeeContingentValues = _logic.EmployeeRepository.GetEmployeeContingentValuesByDate(idEmployees, date);
                foreach (var reasonContingent in _logic.CrudService.GetByColumn<ReasonContingentDto>(idReasons, "IdReasons"))
                {
                    var auxContingents = employeeContingentValues.Where(x => x.IdContingent == reasonContingent.IdContingent).ToList();
                    if (auxContingents.Count > 0)
                    {
                        foreach (var contingent in auxContingents)
                        {
                            var startDate = contingent.StartDate;
                            var endDate = contingent.EndDate;

                            if (date.Date >= startDate.Date && date.Date <= endDate.Date)
                            {
                                double usedDaysOrHours = 0;
                                bool isDays = contingent.DaysOrHours == 1;
                                // Loads the employee's absences within the value's own range and
                                // then filters them by reason.
                                var list = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { idEmployees }, startDate, endDate);
                                var absences = list.Where(x => x.Absence.Reason == idReasons).ToList();

                                if (absences.Count > 0)
                                {
                                    foreach (var absence in absences)
                                    {
                                        // Day-based rows count one per absence record. Hour-based
                                        // rows add hours plus minutes divided by 60; for example,
                                        // 2h30 and 1h15 give 3.75.
                                        if (isDays)
                                        {
                                            usedDaysOrHours++;
                                        }
                                        else
                                        {
                                            int absHour = absence.Absence.Hours;
                                            int absMinutes = absence.Absence.Minutes;
                                            usedDaysOrHours += absHour;
                                            usedDaysOrHours += absMinutes / 60.0;
                                        }
                                    }
                                }

                                // The total is rounded to two decimals, so 20 minutes is stored as
                                // 0.33.
                                usedDaysOrHours = Math.Round(usedDaysOrHours, 2);

                                var contingentD = _logic.CrudService.Get<EmployeeContingentValueDto>(contingent.IdEmployeesContingentValues);
                                if (contingentD != null)
                                {
                                    // Both used fields get the same figure, which replaces the
                                    // stored usage instead of adjusting it.
                                    contingentD.UsedDays = (float)usedDaysOrHours;
                                    contingentD.UsedHours = (float)usedDaysOrHours;
                                    _logic.CrudService.Update(contingentD);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs and swallows the exception. Value rows already updated before the failure
                // keep their new usage.
                AppLog.Log.Error("", e);
            }
        }
    }
}
