/*
 * Handles two jobs for an employee: choosing the cost center for a day from their time movements,
 * and booking or editing vacations. HandleEmployeesCostCenterAllocation finds the day's allocation
 * record and creates or overwrites it with the result of GetCostCenterAllocation. SaveNewVacations
 * runs a fixed sequence: department limit, day count, yearly balance row, half-day time window,
 * overlap checks against vacations and absences, then either one write per bookable day (insert)
 * or one update (edit), and finally a balance refresh. Half-day windows come from
 * GetHalfDayStarEndDate or ResolveHalfDayVacationDates, which both read a ScheduleDto. All data
 * access goes through the shared _logic services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Logic
{
    public partial class Core
    {
        /// <summary>
        /// Keeps one allocation record for the employee on the given day. A new record is created
        /// when none overlaps the day, and the earliest overlapping record is overwritten when it
        /// is not a manual change. Manual records are left as they are. idEmployee is parsed with
        /// Guid.Parse only in the create and update paths, so invalid text throws there.
        /// </summary>
        public void HandleEmployeesCostCenterAllocation(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, List<MovementDto> todayTimeMovementsList, string idEmployee)
        {
            // Selects records whose range overlaps the day: they start on or before the day's end
            // and end on or after its midnight. Ordering by StartDate makes First() below return
            // the earliest-starting one.
            var employeeCostCenterAllocationList = _logic.CrudService.GetByFilters<EmployeeCostCenterAllocationDto>(
                new List<CrudFilter>
                {
                    CrudFilter.Equal("IdEmployees", idEmployee),
                        CrudFilter.LessThanOrEqual("StartDate", DateTimeHelper.DateTimeToString(date.GetEndDay())),
                        CrudFilter.GreaterThanOrEqual("EndDate", DateTimeHelper.DateTimeToString(date.Date))
                },
                CrudOrderBy.Ascending("StartDate"));


            // A null or empty result leads to a single whole-day record with Percentage 0 that is
            // marked automatic and approved.
            if (employeeCostCenterAllocationList == null || !employeeCostCenterAllocationList.Any())
            {
                EmployeeCostCenterAllocationDto newEmpCostCenterAllocation = new EmployeeCostCenterAllocationDto()
                {
                    IdEmployees = Guid.Parse(idEmployee),
                        IdCostCenter = Guid.Parse(this.GetCostCenterAllocation(employeesWorkResumeInformation, todayTimeMovementsList)),
                        StartDate = date.Date,
                        EndDate = date.GetEndDay(),
                        Percentage = 0,
                        ManualChange = false,
                        Approved = true,
                };

                _logic.CrudService.Add(newEmpCostCenterAllocation);
            }
            else
            {
                // Only the earliest-starting overlapping record is considered. Any later
                // overlapping records are not touched.
                var currentEmpCostCenterAllocation = employeeCostCenterAllocationList.First();

                // Every field is overwritten, including the range, which is narrowed to this day.
                // For example, a Monday–Friday record processed on Wednesday ends up covering
                // Wednesday only.
                if (!currentEmpCostCenterAllocation.ManualChange)
                {
                    currentEmpCostCenterAllocation.IdEmployees = Guid.Parse(idEmployee);
                    currentEmpCostCenterAllocation.IdCostCenter = Guid.Parse(this.GetCostCenterAllocation(employeesWorkResumeInformation, todayTimeMovementsList));
                    currentEmpCostCenterAllocation.StartDate = date.Date;
                    currentEmpCostCenterAllocation.EndDate = date.GetEndDay();
                    currentEmpCostCenterAllocation.Percentage = 0;
                    currentEmpCostCenterAllocation.ManualChange = false;
                    currentEmpCostCenterAllocation.Approved = true;

                    _logic.CrudService.Update(currentEmpCostCenterAllocation);
                }
            }
        }

        /// <summary>
        /// Returns the cost center id as a string, resolved in priority order: the employee's fixed
        /// cost center; otherwise the cost center that occurs most often among the day's movements;
        /// otherwise, when there are no movements, the first entry of the employee's cost center
        /// list. Any exception is logged, and the value held at that moment is returned.
        /// </summary>
        public string GetCostCenterAllocation(EmployeesWorkResumeInformation employeesWorkResumeInformation,List<MovementDto> todayTimeMovementsList)
        {
            // This default is returned when no rule resolves a cost center or when an exception
            // happens before it is reassigned.
            var costCenterAllocated = AppIdentifiers.idCostCenter.ToString();

            try
            {
                if (employeesWorkResumeInformation.Employee.FixedCostCenter)
                {
                    costCenterAllocated = employeesWorkResumeInformation.Employee.IdCostCenter.ToString();
                }
                else
                {
                    // A null list or null Employee throws here. The catch below handles it, so the
                    // default is returned.
                    if (todayTimeMovementsList.Count > 0)
                    {
                        // Maps each cost center to the number of movements that point to it.
                        Dictionary<Guid, int> costCenterAllocationLocation = new Dictionary<Guid, int>();

                        foreach (var row in todayTimeMovementsList)
                        {
                            // Movements on the AppIdentifiers.idDevices device are skipped, and so
                            // are devices not found in AuxiliarTables.Devices.
                            if (row.Device != AppIdentifiers.idDevices)
                            {
                                var device = _logic.AuxiliarTables.Devices.FirstOrDefault(x => x.IdDevices == row.Device);

                                if (device != null)
                                {
                                    // The device's IdCostCenterAffectation takes precedence unless
                                    // it equals the default idCostCenter, in which case the
                                    // device's own IdCostCenter is counted.
                                    var currentCostCenterAllocated = device.IdCostCenterAffectation == AppIdentifiers.idCostCenter ? device.IdCostCenter : device.IdCostCenterAffectation;

                                    if (!costCenterAllocationLocation.ContainsKey(currentCostCenterAllocated))
                                    {
                                        costCenterAllocationLocation[currentCostCenterAllocated] = 0;
                                    }

                                    costCenterAllocationLocation[currentCostCenterAllocated]++;
                                }
                            }
                        }

                        // If every movement was skipped, the default is kept. The employee cost
                        // center list is not consulted in that case, because that lookup only runs
                        // when there are no movements at all.
                        if (costCenterAllocationLocation.Count > 0)
                        {
                            // The highest count wins, e.g. A=1, B=3 gives B. OrderByDescending
                            // keeps enumeration order for equal counts, so a tie goes to whichever
                            // key the dictionary yields first.
                            var highestCostCenter = costCenterAllocationLocation
                                .OrderByDescending(kv => kv.Value)
                                .First()
                                .Key;

                            costCenterAllocated = highestCostCenter.ToString();
                        }
                    }
                    else
                    {
                        // The null-conditional handles a null list, and FirstOrDefault handles an
                        // empty one; in both cases the default is kept.
                        var employeeCostCenter = _logic.EmployeeRepository.GetEmployeeCostCenterListDto(new List<Guid>
                        {
                            employeesWorkResumeInformation.Employee.IdEmployees
                        })?.FirstOrDefault();

                        if (employeeCostCenter != null)
                        {
                            costCenterAllocated = employeeCostCenter.IdCostCenter.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the method name, and execution falls through to
                // return whatever value was set before the failure.
                this._logic.LogExceptions("", ex, System.Reflection.MethodBase.GetCurrentMethod().Name);

            }

            return costCenterAllocated;
        }

        /// <summary>
        /// Return codes: 1 for success, 2 when saved but some days were blocked, -1 for an overlap
        /// with another vacation, -2 or -6 for an overlap with an absence (full or half day), -3
        /// for the department limit, -4 when there are no bookable days, -5 for a missing balance
        /// row or not enough balance on insert, -7 for not enough balance on edit, and -8 when the
        /// save or update fails.
        /// </summary>
        public int SaveNewVacations(string idVacation, string idEmployee, string empNumber, DateTime startDate, DateTime endDate, string comm, bool insert, string idTypeVac)
        {
            // The checks run before any vacation record is written in either branch. A write
            // happens only in the insert loop or in the Update call, so every early return before
            // those leaves no vacation rows. CalcVacationsResume may still have created a balance
            // row.
            try
            {
                // The department limit applies only when LimitDepartmentVacations is positive. If
                // the vacations found in the range for everyone in the department exceed the
                // limit, and any of them belongs to another employee, the booking is refused. For
                // example, with a limit of 2 and three vacations found where one is a colleague's,
                // the result is -3; if all three are the employee's own, the check passes.
                if (this._logic.Parameters.ParametersDto.LimitDepartmentVacations > 0)
                {
                    var employee = this._logic.CrudService.Get<EmployeeDto>(Guid.Parse(idEmployee));

                    if (employee != null)
                    {
                        var idEmployees = this._logic.CrudService.GetByFilter<EmployeeDto>(CrudFilter.Equal("IdDepartment", employee.IdDepartment), CrudOrderBy.Ascending("Number")).Select(e => e.IdEmployees).ToList();
                        var vacations = this._logic.VacationRepository.GetVacationListDto(idEmployees, startDate, endDate, 1);

                        if (vacations != null && vacations.Count > this._logic.Parameters.ParametersDto.LimitDepartmentVacations)
                        {
                            foreach (var vacationWithReason in vacations)
                            {
                                if (vacationWithReason.IdEmployees.ToString() != idEmployee)
                                {
                                    return -3;
                                }
                            }
                        }
                    }
                }

                // vacationDays is a double, so the 0.5 assigned below keeps its fraction.
                var vacationDays = VacationHelper.CalculateNumbDaysVacations(this._logic, idEmployee, startDate, endDate, idTypeVac);

                // A count of exactly one day means a single date. Its window is replaced by the
                // schedule-based window for morning or afternoon types, or by day start to 23:59
                // for other types. Only the full-day type idVacationsDay keeps a count of 1; every
                // other type becomes 0.5.
                if (vacationDays == 1)
                {
                    this.GetHalfDayStarEndDate(out startDate, out endDate,
                            idTypeVac,
                            idEmployee,
                            startDate);

                    if (idTypeVac != AppIdentifiers.idVacationsDay.ToString())
                    {
                        vacationDays = 0.5;
                    }
                }

                // Zero or a negative count means nothing can be booked in the range.
                if (vacationDays <= 0)
                {
                    return -4;
                }

                // Schedules are loaded for one extra day on each side of the range. This
                // dictionary is the lookup later passed to ResolveScheduleForLeaveMarking for
                // every day checked.
                var schedulesList = this.GetSchedulesDictionary(Guid.Parse(idEmployee), startDate.AddDays(-1), endDate.AddDays(1).GetEndDay());
                // The balance row comes from startDate.Year only, so a range that runs into the
                // next year is charged against the starting year's balance.
                var vacationsResumeDtoList = this._logic.CrudService.GetByFilters<VacationResumeDto>(
                    new CrudFilter[] {
                        CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                            CrudFilter.Equal("Year", startDate.Year) },
                    CrudOrderBy.Ascending("Year")).ToList();

                // A missing row is computed with CalcVacationsResume and queried again. If it is
                // still missing, -5 follows.
                if (vacationsResumeDtoList.Count == 0)
                {
                    this.CalcVacationsResume(idEmployee, startDate.Year);

                    vacationsResumeDtoList = this._logic.CrudService.GetByFilters<VacationResumeDto>(
                        new CrudFilter[] {
                            CrudFilter.Equal("IdEmployee", Guid.Parse(idEmployee)),
                                CrudFilter.Equal("Year", startDate.Year) },
                        CrudOrderBy.Ascending("Year")).ToList();
                }

                VacationResumeDto auxResume = vacationsResumeDtoList.FirstOrDefault();
                if (auxResume == null)
                {
                    return -5;
                }

                // Periods in which the employee may not take vacation. The insert loop skips days
                // inside them and reports 2; the edit branch does not read this list.
                var employeeNotAllowVacationsList = this._logic.CrudService.GetByColumn<EmployeeNotAllowVacationDto>(Guid.Parse(idEmployee),
                    "IdEmployees",
                    CrudOrderBy.Ascending("StartDate"));

                if (insert)
                {
                    //vacations when needing to choose: verify total days
                    double total = auxResume.Total;
                    double older = auxResume.Older;
                    double used = auxResume.Used;

                    // For example, Total 22, Older 3 and Used 20 give a balance of 5, so
                    // requesting 6 days returns -5.
                    var currentBalance = total + older - used;

                    if (vacationDays > currentBalance)
                    {
                        return -5;
                    }

                    var iOk = 0;

                    // The half-day window is resolved again from ResolveScheduleForLeaveMarking's
                    // schedule, overriding the one set by GetHalfDayStarEndDate. When that
                    // schedule is missing, the earlier window stays.
                    if (vacationDays < 1)
                    {
                        var scheduleMarking = this.ResolveScheduleForLeaveMarking(Guid.Parse(idEmployee), startDate.Date, schedulesList);

                        if (scheduleMarking.EmployeeHasSchedule)
                        {
                            var workSchedule = scheduleMarking;

                            // Only the whole hours of MinWorkHours are halved, by integer
                            // division, and the result is used as hours. For example, 7h30 gives
                            // 7/2 = 3, so an exempt morning runs 09:00–12:00 and an exempt
                            // afternoon 14:00–17:00.
                            var halfDayMinutes = Convert.ToInt32(workSchedule.MinWorkHours.Hour) / 2;

                            if (workSchedule.Isento)
                            {
                                if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
                                {
                                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 14, 0, 0);
                                    endDate = startDate.AddHours(halfDayMinutes);
                                }
                                else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
                                {
                                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 9, 0, 0);
                                    endDate = startDate.AddHours(halfDayMinutes);
                                }
                            }
                            else
                            {
                                ResolveHalfDayVacationDates(workSchedule, Guid.Parse(idTypeVac), startDate.Date, out var morningStart, out var afternoonEnd);

                                startDate = morningStart;
                                endDate = afternoonEnd;
                            }
                        }
                    }

                    // The overlap check uses the possibly narrowed half-day window, so a morning
                    // and an afternoon on the same date are judged by their times.
                    var existsVac = this.alreadyExists(startDate, endDate, idEmployee);

                    if (existsVac)
                    {
                        return -1;
                    }

                    var existsAbs = this.alreadyExistsAbsences(idEmployee, startDate, endDate);

                    if (existsAbs)
                    {
                        // A conflict with an absence returns -6 for a half day and -2 otherwise.
                        return vacationDays < 1 ? -6 : -2;
                    }

                    var noWork = false;

                    // stDate keeps startDate's time of day, so the last date is included only if
                    // that time is not later than endDate's. For example, Monday 14:00 to Friday
                    // 12:00 visits Monday to Thursday, because Friday 14:00 is after Friday 12:00.
                    // A half-day window on one date runs the loop once.
                    for (var stDate = startDate; stDate <= endDate; stDate = stDate.AddDays(1))
                    {
                        // A blocked day sets the flag that produces result 2 and is not written.
                        if (employeeNotAllowVacationsList.Any(x => x.StartDate <= stDate && x.EndDate >= stDate))
                        {
                            noWork = true;
                            continue;
                        }

                        // && binds tighter than ||. With VacationsWithoutSchedule set, every
                        // unblocked day is written, holidays included; otherwise a day needs a
                        // schedule and must not be a holiday.
                        if (this._logic.Parameters.ParametersDto.VacationsWithoutSchedule || this.ResolveScheduleForLeaveMarking(Guid.Parse(idEmployee), stDate.Date, schedulesList).EmployeeHasSchedule && !this.VerifyHolidays(stDate, idEmployee))
                        {
                            var approve = true;

                            // Unless the current user has AdminApprovalBool, approval comes from
                            // CheckApprovedOrNot, with "-1" passed as the id because no record
                            // exists yet.
                            if (!this._logic.EmployeeDetails.User.AdminApprovalBool)
                            {
                                approve = this.CheckApprovedOrNot("vacations", "-1", this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, this._logic.EmployeeDetails.User.AutomaticApproval, true, true);
                            }

                            string voltar;
                            // A half day is written as one record from stDate to endDate with the
                            // fractional count. Full days are written one record per day, each
                            // ending one minute before the same time on the next day, e.g. 00:00
                            // to 23:59.
                            if (vacationDays < 1)
                            {

                                voltar = this._logic.VacationRepository.AddVacation(Guid.Parse(idEmployee), stDate, endDate,
                                    vacationDays, comm, approve, Guid.Parse(idTypeVac), true);
                            }
                            else
                            {
                                voltar = this._logic.VacationRepository.AddVacation(Guid.Parse(idEmployee), stDate, stDate.AddDays(1).AddMinutes(-1), 1,
                                    comm, approve, Guid.Parse(idTypeVac), true);
                            }

                            // iOk stays negative once any day fails to be written.
                            if (voltar == "-1")
                            {
                                iOk = -1;
                            }

                            // Approvals and tracking requests are processed for each written
                            // record using the id returned by AddVacation, including when that id
                            // is "-1".
                            this.AddOrUpdateApprovals("vacations", voltar, this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, approve, true);

                            this.CheckTrackingRequests(voltar, "vacations", idEmployee, approve, false, "");

                            // Recalculation covers only the day just written.
                            if (this._logic.Parameters.ParametersDto.AutomaticRecalcData)
                            {
                                this.RecalcData(null, idEmployee, stDate, stDate, false, null, null);
                            }
                        }
                    }


                    // The balance is refreshed only if no write failed. On failure, -8 is returned
                    // and the records already added in this loop are not removed here.
                    if (iOk >= 0)
                    {
                        this.RefreshVacationsResume(idEmployee, startDate.Year, "-1");

                        // The result is 2 whenever at least one day was blocked, even if every day
                        // was blocked and nothing was written.
                        if (noWork)
                        {
                            return 2;
                        }
                    }
                    else
                    {
                        return -8;
                    }
                }
                else
                {
                    //vacations when needing to choose: verify total days
                    double total = auxResume.Total;
                    double older = auxResume.Older;
                    double used = auxResume.Used;

                    // The edited vacation's own days are added back to the balance. For example,
                    // with Total 22, Older 0 and Used 22 (including this vacation's 3 days),
                    // re-saving 3 days passes because 0 + 3 is not below 3. If the record is not
                    // found, nothing is added back.
                    var vacationBeingEdited = this._logic.CrudService.Get<VacationDto>(Guid.Parse(idVacation));

                    var effectiveAvailableBalance = total + older - used + (vacationBeingEdited?.NumberDays ?? 0);

                    if (vacationDays > effectiveAvailableBalance)
                    {
                        return -7;
                    }

                    // The same half-day window resolution as in the insert branch.
                    if (vacationDays < 1)
                    {
                        var scheduleMarking = this.ResolveScheduleForLeaveMarking(Guid.Parse(idEmployee), startDate.Date, schedulesList);

                        if (scheduleMarking.EmployeeHasSchedule)
                        {
                            var workSchedule = scheduleMarking;

                            var halfDayMinutes = Convert.ToInt32(workSchedule.MinWorkHours.Hour) / 2;

                            if (workSchedule.Isento)
                            {
                                if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
                                {
                                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 14, 0, 0);
                                    endDate = startDate.AddHours(halfDayMinutes);
                                }
                                else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
                                {
                                    startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 9, 0, 0);
                                    endDate = startDate.AddHours(halfDayMinutes);
                                }
                            }
                            else
                            {
                                ResolveHalfDayVacationDates(workSchedule, Guid.Parse(idTypeVac), startDate.Date, out var morningStart, out var afternoonEnd);

                                startDate = morningStart;
                                endDate = afternoonEnd;
                            }
                        }
                    }

                    // Passing idVacation lets the record being edited not conflict with itself;
                    // absences are checked without any exclusion.
                    var existsVac = this.alreadyExists(startDate, endDate, idEmployee, idVacation);

                    if (existsVac)
                    {
                        return -1;
                    }

                    var existsAbs = this.alreadyExistsAbsences(idEmployee, startDate, endDate);

                    if (existsAbs)
                    {
                        return vacationDays < 1 ? -6 : -2;
                    }


                    // Approval here uses the existing idVacation instead of "-1".
                    var approve = true;

                    if (!this._logic.EmployeeDetails.User.AdminApprovalBool)
                    {
                        approve = this.CheckApprovedOrNot("vacations", idVacation, this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, this._logic.EmployeeDetails.User.AutomaticApproval, false, true);
                    }

                    // Staying at -1 when the record is not found makes the method return -8
                    // further down.
                    int res = -1;

                    // An edit writes the whole range as a single record with the computed count,
                    // unlike an insert, which writes one record per day.
                    VacationDto vacationDto = this._logic.CrudService.Get<VacationDto>(Guid.Parse(idVacation));
                    if (vacationDto != null)
                    {
                        vacationDto.StartDate = startDate;
                        vacationDto.EndDate = endDate;
                        vacationDto.NumberDays = (float)vacationDays;
                        vacationDto.Observations = comm;
                        vacationDto.Approved = approve;

                        vacationDto.IdVacationsType = Guid.Parse(idTypeVac);

                        res = this._logic.CrudService.Update(vacationDto) ? 0 : -1;
                    }

                    // Approvals and tracking requests run before the update result is checked, so
                    // they happen even when the update failed.
                    this.AddOrUpdateApprovals("vacations", idVacation, this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, approve, true);

                    this.CheckTrackingRequests(idVacation, "vacations", idEmployee, approve, false, "");

                    if (this._logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        // Only startDate's day is recalculated, not the rest of the edited range.
                        this.RecalcData(null, idEmployee, startDate, startDate, false, null, null);
                    }

                    if (res >= 0)
                    {
                        this.RefreshVacationsResume(idEmployee, startDate.Year, "-1");
                    }
                    else
                    {
                        return -8;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and a failure part-way through returns -8.
                AppLog.Log.Error("", ex);
                return -8;
            }
            // Reached when either branch finishes without an early return.
            return 1;
        }



        /// <summary>
        /// Returns true on the first other vacation of the employee that conflicts. A conflict is
        /// either a vacation of one or more days on the same calendar date as startDate, or a time
        /// overlap reported by DateTimeRangesOverlap. Half days on one date can therefore coexist
        /// when their windows do not overlap, but a full-day record on that date blocks them. An
        /// exception is logged and gives false.
        /// </summary>
        private bool alreadyExists(DateTime startDate, DateTime endDate, string idEmp, string excludeVacationId = null)
        {
            try
            {
                // The query range is widened to whole days, so records on the same dates are
                // fetched even when their times differ from the new window.
                var vacations = this._logic.VacationRepository.GetVacationListDto(new List<Guid> { Guid.Parse(idEmp) }, startDate.Date, endDate.GetEndDay(), 0);

                if (vacations == null || vacations.Count == 0)
                {
                    return false;
                }

                foreach (var vacation in vacations)
                {
                    // Skip the record being edited/saved so that re-saving an existing date
                    // does not trigger a false "already exists" conflict.
                    if (!string.IsNullOrEmpty(excludeVacationId))
                    {
                        // The comparison ignores case, so the Guid's lowercase text matches an id
                        // passed in uppercase.
                        if (vacation.IdVacations.ToString().Equals(excludeVacationId, System.StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }

                    if ((vacation.NumberDays >= 1 && VacationHelper.IsSameVacationCalendarDate(vacation, startDate))
                        || DateTimeHelper.DateTimeRangesOverlap(startDate, endDate, vacation.StartDate, vacation.EndDate))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

            return false;
        }

        /// <summary>
        /// Returns true on the first absence in the whole-day range whose reason is not flagged by
        /// DomainLogicHelper.IsSystemFault and whose time range overlaps the window. There is no
        /// catch here, so a failure reaches SaveNewVacations' catch and gives -8.
        /// </summary>
        private bool alreadyExistsAbsences(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var absences = this._logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { Guid.Parse(idEmployee) },
                startDate.Date,
                endDate.GetEndDay(),
                null,
                0,
                0,
                 false);

            if (absences == null || absences.Count == 0)
            {
                return false;
            }

            foreach (AbsenceWithReasonDto a in absences)
            {
                if (!DomainLogicHelper.IsSystemFault(a.Reason.IdReasons, true) && DateTimeHelper.DateTimeRangesOverlap(startDate, endDate, a.Absence.StartDate, a.Absence.EndDate))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts from the day itself through 23 hours 59 minutes later, which is 00:00–23:59 when
        /// day is at midnight. That window is kept when there is no schedule or the type is neither
        /// morning nor afternoon. A morning runs from entry to entry plus half of MinWorkHours,
        /// minutes included: entry 08:30 with 7h30 ends at 12:15. An afternoon runs from exit minus
        /// that half to exit: exit 17:30 with 8h00 starts at 13:30.
        /// </summary>
        public void GetHalfDayStarEndDate(out DateTime startDate, out DateTime endDate, string idTypeVac,
            string idEmployee, DateTime day)
        {
            startDate = day;
            ScheduleDto schedule;
            endDate = day.AddHours(23).AddMinutes(59).AddSeconds(0);

            schedule = this.GetScheduleFromDate(idEmployee, day);

            if (!schedule.EmployeeHasSchedule)
            {
                return;
            }

            if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
            {
                var minWorkHours = schedule.MinWorkHours;
                var entryHour = schedule.EntryHourDate;
                double daysDiff = 0;
                double minDiff = 0;

                // A zero hour or minute component is left at zero, and an odd value keeps its half
                // unit, e.g. 7 hours gives 3.5.
                if (minWorkHours.Hour > 0)
                {
                    daysDiff = minWorkHours.Hour / 2d;
                }

                if (minWorkHours.Minute > 0)
                {
                    minDiff = minWorkHours.Minute / 2d;
                }

                var endTmp = entryHour.AddHours(daysDiff);
                var end = endTmp.AddMinutes(minDiff);

                // The date comes from day and only the clock time from the schedule, so the
                // schedule's stored date does not matter; the computed end's seconds are set to
                // zero.
                startDate = new DateTime(day.Year, day.Month, day.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);
                endDate = new DateTime(day.Year, day.Month, day.Day, end.Hour, end.Minute, 0);
            }
            else if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
            {
                var minWorkHours = schedule.MinWorkHours;

                var exitHour = schedule.ExitHourDate;
                double daysDiff = 0;
                double minDiff = 0;

                if (minWorkHours.Hour > 0)
                {
                    daysDiff = minWorkHours.Hour / 2d * -1;
                }

                if (minWorkHours.Minute > 0)
                {
                    minDiff = minWorkHours.Minute / 2d * -1;
                }

                var endTmp = exitHour.AddHours(daysDiff);
                var start = endTmp.AddMinutes(minDiff);

                startDate = new DateTime(day.Year, day.Month, day.Day, start.Hour, start.Minute, 0);
                endDate = new DateTime(day.Year, day.Month, day.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);
            }
        }

        /// <summary>
        /// For times resolution in half day vacation:
        /// 1. AM = Entry until the start of the first unprocessed interval (lunch interval first)
        /// 2. PM = End of that interval (start + duration) until Exit
        /// 3. If schedule has no interval, AM = Entry plus half the minimum work hours and PM = Exit minus half the minimum work hours
        /// </summary>
        public void ResolveHalfDayVacationDates(ScheduleDto schedule, Guid idTypeVac, DateTime day, out DateTime startDate, out DateTime endDate)
        {
            // The default is the whole day, and it is returned unchanged when there is no usable
            // schedule or when the type is neither morning nor afternoon.
            startDate = day.Date;
            endDate = day.GetEndDay();

            if (schedule == null || !schedule.EmployeeHasSchedule)
            {
                return;
            }

            // Only the whole hours of MinWorkHours count, halved by integer division: 8h00 gives 4
            // and 7h30 gives 3.
            var halfDayMinutes = Convert.ToInt32(schedule.MinWorkHours.Hour) / 2;

            // Only unprocessed breaks are considered; the highest CountToRemoveLunchHour comes
            // first, then the earliest start. For example, with a 10:30 break and a lunch-counted
            // 13:00 break of 60 minutes, the 13:00 one is chosen, giving a morning of entry–13:00
            // and an afternoon of 14:00–exit.
            var interval = schedule.BreaksList?
                    .Where(x => !x.ProccessTimeAndMovs)
                    .OrderByDescending(x => x.CountToRemoveLunchHour)
                    .ThenBy(x => x.EntryHourDate)
                    .FirstOrDefault();

            if (interval != null)
            {
                var intEntry = interval.EntryHourDate;
                // The break's end is its entry plus its duration, and that end is where the
                // afternoon starts.
                var intExit = intEntry.Add(interval.TsDuration);

                if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                {
                    startDate = new DateTime(day.Year, day.Month, day.Day, intExit.Hour, intExit.Minute, intExit.Second);
                    endDate = new DateTime(day.Year, day.Month, day.Day, schedule.ExitHourDate.Hour, schedule.ExitHourDate.Minute, schedule.ExitHourDate.Second);
                }
                else if (idTypeVac == AppIdentifiers.idVacationsMorning)
                {
                    startDate = new DateTime(day.Year, day.Month, day.Day, schedule.EntryHourDate.Hour, schedule.EntryHourDate.Minute, schedule.EntryHourDate.Second);
                    endDate = new DateTime(day.Year, day.Month, day.Day, intEntry.Hour, intEntry.Minute, intEntry.Second);
                }
            }
            else
            {
                if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                {
                    // Hours are subtracted inside the constructor, e.g. exit 17:00 with 8h00 gives
                    // 13:00. An exit hour lower than the half makes the hour negative, which
                    // DateTime rejects with ArgumentOutOfRangeException.
                    startDate = new DateTime(day.Year, day.Month, day.Day, schedule.ExitHourDate.Hour - halfDayMinutes, schedule.ExitHourDate.Minute, schedule.ExitHourDate.Second);
                    endDate = new DateTime(day.Year, day.Month, day.Day, schedule.ExitHourDate.Hour, schedule.ExitHourDate.Minute, schedule.ExitHourDate.Second);
                }
                else if (idTypeVac == AppIdentifiers.idVacationsMorning)
                {
                    startDate = new DateTime(day.Year, day.Month, day.Day, schedule.EntryHourDate.Hour, schedule.EntryHourDate.Minute, schedule.EntryHourDate.Second);
                    // Adds whole hours only, e.g. entry 09:00 with MinWorkHours 8h00 ends the
                    // morning at 13:00. A morning that passes midnight ends on the next day.
                    endDate = startDate.AddHours(halfDayMinutes);
                }
            }
        }

        /// <summary>
        /// For times resolution in half day vacation
        /// 1. Find the unprocessed breaks that start within the vacation period
        /// 2. Decrease them from the timespan
        /// </summary>
        public TimeSpan GetHalfDayVacationEffectiveTime(DateTime vacationStart, DateTime vacationEnd, ScheduleDto schedule)
        {
            // Returns the window's length minus the duration of each unprocessed break that starts
            // inside [vacationStart, vacationEnd), never below zero. For example, 09:00–14:00 with
            // a one-hour break at 13:00 gives 4h. A break starting exactly at the end, or one that
            // began before the start, is not subtracted. EntryHourDate is compared as a full
            // DateTime, so a break counts only when its date matches the window's.
            var effectiveDuration = vacationEnd - vacationStart;

            if (schedule?.BreaksList == null || schedule.BreaksList.Count == 0)
            {
                return effectiveDuration;
            }

            foreach (var breakItem in schedule.BreaksList)
            {
                if (!breakItem.ProccessTimeAndMovs && breakItem.EntryHourDate >= vacationStart && breakItem.EntryHourDate < vacationEnd)
                {
                    effectiveDuration -= breakItem.TsDuration;
                }
            }

            return effectiveDuration < TimeSpan.Zero ? TimeSpan.Zero : effectiveDuration;
        }

        /// <summary>
        /// Guid.Parse throws when idEmployees is not valid Guid text.
        /// </summary>
        public ScheduleDto GetScheduleFromDate(string idEmployees, DateTime date)
        {
            return this.GetScheduleFromDate(Guid.Parse(idEmployees), date);
        }

        /// <summary>
        /// Loads schedules for the day and its two neighbours and returns the one for that date.
        /// When there is none, it returns a new ScheduleDto, so callers can test
        /// EmployeeHasSchedule without a null check.
        /// </summary>
        public ScheduleDto GetScheduleFromDate(Guid idEmployees, DateTime date)
        {
            date = date.Date;

            var schedules = this.GetSchedulesDictionary(idEmployees, date.AddDays(-1), date.AddDays(1).GetEndDay());

            // The lookup key is the date at midnight, so a match needs the dictionary entry for
            // that day to be keyed at midnight.
            if (schedules.ContainsKey(date))
            {
                return schedules[date];
            }

            return new ScheduleDto();
        }
    }
}
