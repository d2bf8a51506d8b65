/*
 * Validates and stores vacation requests for one employee and also supplies helpers for vacation
 * summaries, approval display, the task list and splitting extra hours across calendar days.
 * CheckVacationsToAddOrEdit runs the checks that apply to the whole request once: employee lookup,
 * vacation type, department limit, day count against the yearly balance, and the approval flags.
 * It then calls ProcessSingleDayVacation once per day for a multi-day range, or once for a single
 * range. ProcessSingleDayVacation does the per-day checks, resolves exact start and end times,
 * saves the record, and hands off to ProcessVacationsSuccess for alerts, approvals, refreshing the
 * summary and recalculation. All lookups and writes go through the shared _logic services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.resources.Resources.Localization;
using track.domain.Enums;

namespace track.application.Logic
{
    public partial class Core
    {
        #region ExtraHours
        #region VacationsAndExtraHours
        /// <summary>
        /// Returns the saved vacation records on success, or a failed result whose ErrorType and
        /// localized message name the first check that stopped the request. Most messages end with
        /// the employee number and name so that combined multi-day errors stay readable.
        /// </summary>
        public ResultDto<List<VacationDto>> CheckVacationsToAddOrEdit(VacationDto vacationDto, Guid idEmployee, DateTime startDate, DateTime endDate, Guid idTypeVac, string observations, string portalUrl, bool? portalMarkVacationSavesUnapproved = null)
        {
            // The employee must exist in the cached auxiliary tables, because department, number
            // and name are all read from this record later.
            var employeeDto = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
            if (employeeDto == null)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.EmployeeNotFound,
                    ErrorMessage = Resx.EmployeeNotFound
                };
            }

            // Only the full-day, morning and afternoon vacation types are accepted; any other type
            // id is rejected before any data is read.
            if (idTypeVac != AppIdentifiers.idVacationsDay && idTypeVac != AppIdentifiers.idVacationsMorning && idTypeVac != AppIdentifiers.idVacationsAfternoon)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.OtherErrorNotEspecified,
                    ErrorMessage = Resx.Error
                };
            }

            bool isVacationsDaysForOneDayOnly;
            Dictionary<DateTime, ScheduleDto> schedulesDictionary;
            double numbDaysVacations;
            VacationResumeDto? vacationResume;
            float olderApproved;
            double availableDays;
            bool approved;
            bool approvedBySuperior;

            // The flag is true only when the end falls on a later calendar date and the span is
            // over 24 hours. For example, Monday 09:00 to Wednesday 09:00 gives 48 h, so the flag
            // is true. Monday 09:00 to Tuesday 08:00 gives 23 h, so the flag stays false and the
            // range goes down the single-record path.
            if (startDate.Date < endDate.Date)
            {
                var ts = endDate - startDate;
                isVacationsDaysForOneDayOnly = ts.TotalHours > 24;
            }
            else
            {
                isVacationsDaysForOneDayOnly = false;
            }

            // A null or new DTO is replaced by a fresh one built from the arguments. An existing
            // record can only be edited as a single range, so a multi-day edit is refused here.
            if (vacationDto == null || vacationDto.IsNew)
            {
                vacationDto = new VacationDto()
                {
                    IdEmployees = idEmployee,
                    DateOfProccess = startDate.Date,
                    StartDate = startDate,
                    EndDate = endDate,                    
                    TypeVacation = idTypeVac,
                    Observations = observations,
                    IsNew = true
                };
            }
            else if (isVacationsDaysForOneDayOnly)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.TryingToEditMultipleVacations,
                    ErrorMessage = $"{Resx.YouAreTryingToEditYourVacationToIncludeMoreThanOneDay} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // The department limit applies only when the parameter is positive. When more vacation
            // records than the limit already fall in the range for the employee's department, the
            // request fails as soon as one of those records belongs to someone else.
            if (this._logic.Parameters.ParametersDto.LimitDepartmentVacations > 0)
            {
                var employeeList = this._logic.AuxiliarTables.Employees.Where(x => x.IdDepartment == employeeDto.IdDepartment).Select(x => x.IdEmployees).ToList();
                var vacDays = this._logic.VacationRepository.GetVacationListDto(employeeList, startDate, endDate, 1);
                if (vacDays != null && vacDays.Count > this._logic.Parameters.ParametersDto.LimitDepartmentVacations)
                {
                    foreach (var day in vacDays)
                    {
                        if (day.IdEmployees != idEmployee)
                        {
                            return new ResultDto<List<VacationDto>>
                            {
                                Success = false,
                                ErrorType = ErrorType.OtherEmployeeTakesVacationWithinTheSameDepartment,
                                ErrorMessage = $"{Resx.ThereAreAlreadyScheduledVacationDaysForAnotherEmployeeInTheSameDepartmentEmployeeNumber} {employeeDto.Number} - {employeeDto.Name}"
                            };
                        }
                    }
                }
            }

            // The schedule map covers one extra day on each side of the requested range. Later
            // per-day schedule lookups reuse this map for both the day count and the time
            // resolution.
            schedulesDictionary = GetSchedulesDictionary(idEmployee, startDate.AddDays(-1), AppConstants.GetEndDay(endDate.AddDays(1)), false);

            // Zero means no day in the range counts, for example every day is a holiday or has no
            // schedule. The request is then refused.
            numbDaysVacations = CalculateNumbDaysVacations(idEmployee, startDate, endDate, idTypeVac, schedulesDictionary);
            if (numbDaysVacations <= 0)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.noDayWasSelected,
                    ErrorMessage = $"{Resx.YouHaveToSelectAtLeastOneDay} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // The balance is taken from the start date's year only, even when the range runs into
            // the next year.
            vacationResume = GetVacationResumeDto(idEmployee, startDate.Year);

            if (vacationResume == null)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.OtherErrorNotEspecified,
                    ErrorMessage = $"{Resx.Error} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // Carried-over days count only when they are approved. For example, Total 22, Older 3
            // approved and Used 10 give 22 + 3 - 10 = 15 available. If Older is not approved, only
            // 12 are available.
            olderApproved = vacationResume.OlderApproved ? vacationResume.Older : 0f;

            availableDays = (vacationResume.Total + olderApproved) - vacationResume.Used;

            if (numbDaysVacations > availableDays)
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.CannotSelectMoreDaysThanTheDaysYouHaveAvailable,
                    ErrorMessage = $"{Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // These are periods in which this employee may not take vacation. They are loaded once
            // here and checked per day in ProcessSingleDayVacation.
            var allowVacationDtoList = _logic.CrudService.GetByFilter<EmployeeNotAllowVacationDto>(CrudFilter.In<Guid>("idEmployees", new List<Guid>() { idEmployee }), CrudOrderBy.Ascending("StartDate"));

            //Aprovação do Administrador
            approved = true;
            // Users with admin approval skip the approval check, so their records are saved as
            // approved. Everyone else gets the result of CheckApprovedOrNot, which is told whether
            // the record is new.
            if (!_logic.EmployeeDetails.User.AdminApprovalBool)
            {
                approved = CheckApprovedOrNot("vacations", vacationDto.IdVacations, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee, _logic.EmployeeDetails.User.AutomaticApproval, vacationDto.IsNew);
            }
            approvedBySuperior = true;
            // When superior approval is required, only a user with admin approval produces a
            // record that is already approved by a superior.
            if (_logic.Parameters.ParametersDto.NeedApprovedBySuperior)
            {
                approvedBySuperior = _logic.EmployeeDetails.User.AdminApprovalBool;
            }
            // The portal flag overrides every earlier result and saves the record as unapproved.
            // This in turn triggers the alerts in ProcessVacationsSuccess.
            if (portalMarkVacationSavesUnapproved == true)
            {
                approved = false;
            }

            //Se for mais do que um dia, então, fazer CheckVacations para cada um dos dias
            if (isVacationsDaysForOneDayOnly)
            {
                // The loop is widened to whole days so that each calendar date in the range is
                // visited once, whatever the clock times passed in.
                startDate = startDate.Date;
                endDate = AppConstants.GetEndDay(endDate);

                var multipleVacDayResultList = new List<VacationDto>();
                var errorMessagesList = new List<string>();

                for (var dayOfProccess = startDate; dayOfProccess <= endDate; dayOfProccess = dayOfProccess.AddDays(1))
                {
                    // Each day gets its own new record, with start and end both set to midnight.
                    // ProcessSingleDayVacation replaces these with times taken from the schedule
                    // or the type.
                    var singleVacationDto = new VacationDto()
                    {
                        IdEmployees = idEmployee,
                        DateOfProccess = dayOfProccess.Date,
                        StartDate = dayOfProccess,
                        EndDate = dayOfProccess,
                        TypeVacation = idTypeVac,
                        Observations = observations,
                        IsNew = true
                    };

                    var result = ProcessSingleDayVacation(singleVacationDto, idEmployee, dayOfProccess, dayOfProccess, idTypeVac, observations, portalUrl, employeeDto, approved, approvedBySuperior, schedulesDictionary, allowVacationDtoList, vacationResume);

                    // A failing day does not stop the loop. Its message is collected and the
                    // remaining days are still processed. Days that succeed have already been
                    // stored by ProcessSingleDayVacation, so an error result can follow partial
                    // storage.
                    if (!result.Success)
                    {
                        if (!string.IsNullOrEmpty(result.ErrorMessage))
                        {
                            errorMessagesList.Add(result.ErrorMessage);
                        }
                    }
                    else if (result.Data != null && result.Data.Count > 0)
                    {
                        multipleVacDayResultList.AddRange(result.Data);
                    }
                }

                // All day errors are joined into one message, one per line, under a generic error
                // type.
                if (errorMessagesList.Count > 0)
                {
                    var combinedErrorMessage = string.Join(Environment.NewLine, errorMessagesList);
                    return new ResultDto<List<VacationDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.OtherErrorNotEspecified,
                        ErrorMessage = combinedErrorMessage
                    };
                }
                else
                {
                    // The summary is refreshed once more for the start year after all days are
                    // saved.
                    if (multipleVacDayResultList.Count > 0)
                    {
                        RefreshVacationsResume(idEmployee, startDate.Year);
                        return new ResultDto<List<VacationDto>>
                        {
                            Success = true,
                            Data = multipleVacDayResultList
                        };
                    }
                }
            }
            else
            {
                // A single range is passed through unchanged, including an existing DTO being
                // edited, and its result is returned as is.
                return ProcessSingleDayVacation(vacationDto, idEmployee, startDate, endDate, idTypeVac, observations, portalUrl, employeeDto, approved, approvedBySuperior, schedulesDictionary, allowVacationDtoList, vacationResume);
            }

            // This is reached only on the multi-day path when no day failed and none produced a
            // record, for example every day was a holiday.
            return new ResultDto<List<VacationDto>>()
            {
                Success = false,
                ErrorType = ErrorType.OtherErrorNotEspecified,
                ErrorMessage = Resx.Error
            };
        }

        /// <summary>
        /// Validates, times and stores one vacation record for one calendar day. It returns success
        /// with no data when the day is not eligible, meaning vacations without a schedule are off
        /// and the day has no schedule or is a holiday. Callers treat that case as a skipped day.
        /// </summary>
        private ResultDto<List<VacationDto>> ProcessSingleDayVacation(VacationDto vacationDto, Guid idEmployee, DateTime vacationStart,
            DateTime vacationEnd, Guid idTypeVac, string observations, string portalUrl,
            EmployeeDto employeeDto, bool approved, bool approvedBySuperior,
            Dictionary<DateTime, ScheduleDto> schedulesDictionary, List<EmployeeNotAllowVacationDto> employeesNotAllowVacations,
            VacationResumeDto vacationResume)
        {
            var dayOfProccess = vacationStart.Date;
            // The schedule can be null here. Every use below checks it first, apart from the
            // parameter branch that allows vacations without a schedule.
            var schedule = ResolveScheduleForLeaveMarking(idEmployee, dayOfProccess, schedulesDictionary);

            if (employeesNotAllowVacations != null && employeesNotAllowVacations.Count > 0)
            {
                // A day is blocked when it falls inside any not-allowed period, with both bounds
                // inclusive.
                var notAllowedVacationDay = employeesNotAllowVacations.FirstOrDefault(x => x.StartDate <= dayOfProccess && x.EndDate >= dayOfProccess);
                if (notAllowedVacationDay != null)
                {
                    return new ResultDto<List<VacationDto>>
                    {
                        Success = false,
                        ErrorType = ErrorType.VactionsDaysNotAllowed,
                        ErrorMessage = $"{Resx.VactionsDaysNotAllowed} {employeeDto.Number} - {employeeDto.Name}"
                    };
                }
            }

            // Days that are locked cannot change, so the check runs before any timing or saving.
            if (CheckIfDayIsLocked(null, idEmployee, dayOfProccess))
            {
                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.IsLockedDateNotAllowChanges,
                    ErrorMessage = $"{Resx.ValidatedDayItIsNotPossibleToMakeChanges} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            //Validar se é permitido marcar férias sem ter horário
            if (_logic.Parameters.ParametersDto.VacationsWithoutSchedule || (schedule != null && schedule.EmployeeHasSchedule && !VerifyHolidays(dayOfProccess, idEmployee)))
            {
                // A full day counts as 1. With a normal non-exempt schedule, it covers the
                // scheduled entry to exit times. Exempt or missing schedules cover the whole
                // calendar day, from midnight to the end of the day.
                if (idTypeVac == AppIdentifiers.idVacationsDay)
                {
                    vacationDto.NumberDays = 1;

                    if (schedule != null && schedule.EmployeeHasSchedule && !schedule.Isento)
                    {
                        vacationStart = schedule.EntryHourDate;
                        vacationEnd = schedule.ExitHourDate;
                    }
                    else
                    {
                        vacationStart = vacationStart.Date;
                        vacationEnd = AppConstants.GetEndDay(vacationStart);
                    }
                }
                else
                {
                    // A half day counts as 0.5. Its times come from one of three sources: an
                    // exempt schedule, a normal schedule, or fixed hours when there is no
                    // schedule.
                    vacationDto.NumberDays = 0.5f;
                    if (schedule != null && schedule.EmployeeHasSchedule)
                    {
                        if (schedule.Isento)
                        {
                            // For an exempt schedule, the midpoint of the working window is used,
                            // with the end pushed one minute later. Half the expected hours are
                            // placed before the midpoint for mornings and after it for afternoons.
                            // For example, StartOfDay 00:00 and EndOfDay 23:59 give a 24:00 end
                            // and a 12:00 midpoint. With 8 expected hours the half is 4 h, giving
                            // 08:00–12:00 for a morning and 12:00–16:00 for an afternoon.
                            var exemptEndOfDay = schedule.EndOfDay.AddMinutes(1);
                            var exemptMiddleOfDay = schedule.StartOfDay.AddTicks((exemptEndOfDay - schedule.StartOfDay).Ticks / 2);
                            var exemptHalfOfTheExpectedWorkHours = TimeSpan.FromTicks(schedule.TsExpectedWorkHours.Ticks / 2);

                            if (idTypeVac == AppIdentifiers.idVacationsMorning)
                            {
                                vacationStart = exemptMiddleOfDay - exemptHalfOfTheExpectedWorkHours;
                                vacationEnd = exemptMiddleOfDay;
                            }
                            else if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                            {
                                vacationStart = exemptMiddleOfDay;
                                vacationEnd = exemptMiddleOfDay + exemptHalfOfTheExpectedWorkHours;
                            }
                        }
                        else
                        {
                            ResolveHalfDayVacationDates(schedule, idTypeVac, dayOfProccess, out vacationStart, out vacationEnd);
                        }
                    }
                    else
                    {
                        // Without a schedule, fixed four-hour blocks are used: 09:00–13:00 for a
                        // morning and 14:00–18:00 for an afternoon.
                        if (idTypeVac == AppIdentifiers.idVacationsMorning)
                        {
                            vacationStart = vacationStart.Date.AddHours(9);
                            vacationEnd = vacationStart.AddHours(4);
                        }
                        else if (idTypeVac == AppIdentifiers.idVacationsAfternoon)
                        {
                            vacationStart = vacationStart.Date.AddHours(14);
                            vacationEnd = vacationStart.AddHours(4);
                        }
                    }
                }

                //Verificar se já existem férias marcadas
                var rightNowVacationsList = _logic.VacationRepository.GetVacationListDto(new List<Guid> { idEmployee }, dayOfProccess, AppConstants.GetEndDay(dayOfProccess), 0);

                foreach (var rightNowVacationDto in rightNowVacationsList)
                {
                    // The record being edited is skipped so that it does not conflict with itself.
                    if (rightNowVacationDto.IdVacations == vacationDto.IdVacations)
                    {
                        continue;
                    }

                    // A clash is either a same-day conflict judged by VacationHelper from the type
                    // and day count, or any overlap between the resolved times and an existing
                    // record's times.
                    if (VacationHelper.ConflictsWithExistingVacationOnSameDay(rightNowVacationDto, dayOfProccess, idTypeVac, vacationDto.NumberDays) ||DateTimeHelper.DateTimeRangesOverlap(vacationStart, vacationEnd, rightNowVacationDto.StartDate, rightNowVacationDto.EndDate))
                    {
                        return new ResultDto<List<VacationDto>>
                        {
                            Success = false,
                            ErrorType = ErrorType.ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployee,
                            ErrorMessage = $"{Resx.ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployeeNumber} {employeeDto.Number} - {employeeDto.Name}"
                        };
                    }
                }

                //Buscar faltas da mesma resserva que as férias
                var absenceDtoList = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid> { idEmployee }, dayOfProccess, AppConstants.GetEndDay(dayOfProccess), null, 0, 0, false);

                //Verificar se tem alguma ausência das férias dentro das faltas
                foreach (var result in absenceDtoList)
                {
                    // System faults are ignored, so only other absence reasons can block the
                    // vacation. Any one that overlaps the resolved times refuses it.
                    if (!DomainLogicHelper.IsSystemFault(result.Reason.IdReasons, true))
                    {
                        if (DateTimeHelper.DateTimeRangesOverlap(vacationStart, vacationEnd, result.Absence.StartDate, result.Absence.EndDate))
                        {
                            return new ResultDto<List<VacationDto>>
                            {
                                Success = false,
                                ErrorType = ErrorType.ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployee,
                                ErrorMessage = $"{Resx.AlreadyThereIsAnAbsenceInThisPeriodOfTimeForTheEmployeeNumber} {employeeDto.Number} - {employeeDto.Name}"
                            };
                        }
                    }
                }

                // All fields are written just before saving, so an edited DTO takes the resolved
                // times and the current approval flags.
                vacationDto.IdEmployees = idEmployee;
                vacationDto.DateOfProccess = dayOfProccess;
                vacationDto.StartDate = vacationStart;
                vacationDto.EndDate = vacationEnd;
                vacationDto.TypeVacation = idTypeVac;
                vacationDto.Observations = observations;
                vacationDto.Approved = approved;
                vacationDto.ApprovedBySuperior = approvedBySuperior;

                bool addSuccess;
                // New records are inserted and then linked to the employee through the junction.
                // Existing records are only updated.
                if (vacationDto.IsNew)
                {
                    addSuccess = _logic.CrudService.Add(vacationDto);
                    if (addSuccess)
                    {
                        _logic.VacationRepository.AddEmployeeVacationsJunction(idEmployee, vacationDto.IdVacations);
                    }
                }
                else
                {
                    addSuccess = _logic.CrudService.Update(vacationDto);
                }

                if (addSuccess)
                {
                    // A failed insert or update returns an error result below.
                    ProcessVacationsSuccess(idEmployee, vacationDto.IdVacations, approved, dayOfProccess, dayOfProccess.DateTimeToString(), portalUrl);
                    return new ResultDto<List<VacationDto>>()
                    {
                        Success = true,
                        Data = [vacationDto]
                    };
                }

                return new ResultDto<List<VacationDto>>
                {
                    Success = false,
                    ErrorType = ErrorType.OtherErrorNotEspecified,
                    ErrorMessage = $"{Resx.Error} {employeeDto.Number} - {employeeDto.Name}"
                };
            }

            // The day is not eligible for vacation. It is reported as success with no data, and
            // nothing is saved.
            return new ResultDto<List<VacationDto>>
            {
                Success = true,
            };
        }

        /// <summary>
        /// Counts the vacation days a range would use. When vacations are allowed without a
        /// schedule, every calendar day counts as 1 whatever the type, so the 3rd to the 5th gives
        /// 3. Otherwise only days that have a schedule and are not holidays count, at 1 for a full
        /// day or 0.5 for a half day. For example, five scheduled weekdays of morning vacation give
        /// 2.5.
        /// </summary>
        private double CalculateNumbDaysVacations(Guid idEmployee, DateTime startDate, DateTime endDate, Guid idTypeVac, Dictionary<DateTime, ScheduleDto> schedulesDictionary)
        {
            if (_logic.Parameters.ParametersDto.VacationsWithoutSchedule)
            {
                return (endDate.Date - startDate.Date).TotalDays + 1;
            }

            double numbDaysVacations = 0;
            for (DateTime theseVacDay = startDate.Date; theseVacDay <= endDate.Date; theseVacDay = theseVacDay.AddDays(1))
            {
                var schedule = ResolveScheduleForLeaveMarking(idEmployee, theseVacDay, schedulesDictionary);

                if (schedule.EmployeeHasSchedule && !VerifyHolidays(theseVacDay, idEmployee))
                {
                    if (idTypeVac == AppIdentifiers.idVacationsDay)
                    {
                        numbDaysVacations++;
                    }
                    else
                    {
                        numbDaysVacations += 0.5;
                    }
                }
            }

            return numbDaysVacations;
        }

        /// <summary>
        /// Runs the follow-up work after a vacation record is saved. Unapproved records raise two
        /// alerts, both linking to the employee's vacation calendar for that year. Every saved
        /// record then updates approvals and tracking requests as seen by the current user,
        /// refreshes the yearly summary, and recalculates the day when automatic recalculation is
        /// on.
        /// </summary>
        private void ProcessVacationsSuccess(Guid idEmployee, Guid idVacations, bool approved, DateTime dayOfProccess, string listOfDates, string portalUrl)
        {
            if (!approved)
            {
                var linkParam = $"AbsencesVacations/VacationsCalendar?idEmployee={idEmployee}&year={dayOfProccess.Year}";

                //Chamar alerta
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, dayOfProccess, "", "", "", "", "", idVacations, "", linkParam, listOfDates, portalUrl, Resx.Vacations);
                NeedToSendAlert(idEmployee, AppIdentifiers.idAlertsTypeMarkVacations, dayOfProccess, "", "", "", "", "", idVacations, "", linkParam, listOfDates, portalUrl, Resx.Vacations);
            }

            AddOrUpdateApprovals("vacations", idVacations, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved);
            CheckTrackingRequests(idVacations, "vacations", idEmployee, approved, false, _logic.EmployeeDetails.Employee.IdEmployees);

            RefreshVacationsResume(idEmployee, dayOfProccess.Year);

            //Recalcular os dados
            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                RecalcData(idEmployee, dayOfProccess, false);
            }
        }


        /// <summary>
        /// Returns the stored summary for the employee and year if one exists. Otherwise it falls
        /// back to CalcVacationsResume. The caller above treats a null result as an error.
        /// </summary>
        public VacationResumeDto? GetVacationResumeDto(Guid idEmployee, int year)
        {
            var existingVacationsResume = _logic.CrudService.GetByColumns<VacationResumeDto>(new Dictionary<string, object>()
                {
                    { "idEmployee", idEmployee },
                    { "year", year }
                }).FirstOrDefault();

            return existingVacationsResume ?? CalcVacationsResume(idEmployee, year);
        }

        /// <summary>
        /// Builds the task list with a fixed entry of code "0" always first, followed by the cached
        /// tasks when there are any.
        /// </summary>
        public List<TaskManagementDto> GetTaskManagementsWithTime()
        {
            var zeroTask = new List<TaskManagementDto>()
            {
                new TaskManagementDto() { Code = "0", Name = "Assiduidade" }
            };

            if (_logic.AuxiliarTables.TaskManagements != null && _logic.AuxiliarTables.TaskManagements.Count > 0)
            {
                zeroTask.AddRange(_logic.AuxiliarTables.TaskManagements);
            }

            return zeroTask;
        }

        /// <summary>
        /// Maps each approval's IdGeneral to who approved it and whether the current user is among
        /// them. Approvals are read in ascending CreatedAt order and written by key, so when
        /// several approvals share an IdGeneral the newest one wins. Empty input or no approvals
        /// give an empty map.
        /// </summary>
        public Dictionary<Guid, ApprovalInfoDto> GetApprovalsInfoByIdGeneralList(List<Guid> idGeneralList)
        {
            if (idGeneralList == null || idGeneralList.Count == 0)
            {
                return new Dictionary<Guid, ApprovalInfoDto>();
            }

            var approvals = _logic.CrudService.GetByFilter<ApprovalDto>(CrudFilter.In("idGeneral", idGeneralList), CrudOrderBy.Ascending("CreatedAt"));
            if (approvals == null || approvals.Count == 0)
            {
                return new Dictionary<Guid, ApprovalInfoDto>();
            }

            var myEmployeeId = _logic.EmployeeDetails.IdEmployee;
            // Employees with blank names are left out of the lookup. Their ids can still set
            // HasApproved but add no name.
            var nameByEmployeeId = _logic.AuxiliarTables.Employees?
                .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                .ToDictionary(x => x.IdEmployees, x => x.Name)
                ?? new Dictionary<Guid, string>();

            var result = new Dictionary<Guid, ApprovalInfoDto>(approvals.Count);
            foreach (var approval in approvals)
            {
                var hasApproved = false;
                var approvedByNameList = new List<string>();

                if (!string.IsNullOrWhiteSpace(approval.IdEmployeesWhoApproved))
                {
                    // Approver ids are stored as one string separated by semicolons. Parts that do
                    // not parse as a Guid are skipped.
                    foreach (var rawEmployeeId in approval.IdEmployeesWhoApproved.Split(';'))
                    {
                        if (!Guid.TryParse(rawEmployeeId, out var employeeId))
                        {
                            continue;
                        }

                        // The current-user check runs before the name lookup, so it works even for
                        // approvers with no listed name.
                        if (employeeId == myEmployeeId)
                        {
                            hasApproved = true;
                        }

                        if (!nameByEmployeeId.TryGetValue(employeeId, out var fullName))
                        {
                            continue;
                        }

                        // Names with several words are shortened to the first and last word. For
                        // example, "first middle last" becomes "first last". A one-word name is
                        // kept as is.
                        var nameParts = fullName.Split(' ');
                        if (nameParts.Length > 1)
                        {
                            approvedByNameList.Add(nameParts[0] + " " + nameParts[nameParts.Length - 1]);
                        }
                        else
                        {
                            approvedByNameList.Add(fullName);
                        }
                    }
                }

                result[approval.IdGeneral] = new ApprovalInfoDto
                {
                    ApprovedByNames = string.Join("; ", approvedByNameList),
                    HasApproved = hasApproved
                };
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when the extra-hour type is not in the cached table.
        /// </summary>
        public string GetCodeFromTypeExtraHours(Guid idTypeExtraHours)
        {
            var typeExtraHour = _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == idTypeExtraHours);
            if (typeExtraHour == null)
            {
                return "";
            }

            return typeExtraHour.Code;
        }

        /// <summary>
        /// The minimum comes from the employee's parameter settings resolved by
        /// GetEmployeeParametersDto.
        /// </summary>
        public int GetMinExtraHoursToExport(EmployeeDto employee)
        {
            var employeeParameters = GetEmployeeParametersDto(employee);
            return employeeParameters.MinExtraHoursToExport;
        }

        /// <summary>
        /// Splits clocked extra hours that span calendar midnight by calendar day and classifies each non-zero slice
        /// on the day it belongs to.
        /// </summary>
        /// <returns>
        /// True when the slices were classified here;
        /// false when there is nothing to allocate or every slice falls on the processing date.
        /// </returns>
        private bool TryClassifyExtraHoursByCalendarDay(
            Guid idEmployees,
            DateTime processDate,
            decimal numbExtraHours,
            List<MovementDto> movements,
            EmployeeParameterSettings employeeParameters,
            ScheduleDto schedule,
            List<TypeExtraHourDto> typeExtraHoursList,
            bool processDayIsHoliday)
        {
            // Zero or negative hours, or missing movements, schedule or type list, leave
            // classification to the caller.
            if (numbExtraHours <= decimal.Zero || movements == null || movements.Count == 0 || schedule == null || typeExtraHoursList == null)
            {
                return false;
            }

            // Intervals are built from the movements and the schedule, and the hours are then
            // spread across the calendar days those intervals touch.
            var intervals = BuildExtraHourIntervals(movements, schedule);
            var calendarAllocations = AllocateExtraHoursByCalendarDay(intervals, numbExtraHours, processDate);

            if (calendarAllocations.Count == 0)
            {
                return false;
            }

            //Nothing crosses into another calendar day
            if (calendarAllocations.TrueForAll(allocation => allocation.Day == processDate.Date))
            {
                return false;
            }

            foreach (var calendarAllocation in calendarAllocations)
            {
                // Empty slices are skipped, so a day with zero or negative allocated hours is
                // never classified.
                if (calendarAllocation.Hours <= decimal.Zero)
                {
                    continue;
                }

                // The processing date reuses the holiday flag and schedule the caller already has.
                // Any other day is looked up fresh for holidays and for its own schedule.
                var recordDayIsHoliday = calendarAllocation.Day == processDate.Date
                    ? processDayIsHoliday
                    : VerifyHolidays(calendarAllocation.Day, idEmployees);
                var recordDayScheduleExists = calendarAllocation.Day == processDate.Date
                    ? schedule.EmployeeHasSchedule
                    : GetScheduleFromDate(idEmployees, calendarAllocation.Day).EmployeeHasSchedule;

                // Each slice is classified with its own day's holiday and schedule flags, but
                // always with the processing date and the processing day's schedule.
                ClassifyExtraHoursForCalendarSlice(
                    idEmployees,
                    processDate,
                    calendarAllocation,
                    recordDayIsHoliday,
                    recordDayScheduleExists,
                    employeeParameters,
                    schedule,
                    typeExtraHoursList);
            }

            // True means the slices were classified here, so the caller should not classify these
            // hours again.
            return true;
        }

        #endregion
        #endregion
    }
}
