/*
 * Builds the rows of a work-resume report. It tags a movement by its origin, finds an employee's
 * current career function, and adds day rows to the main and filtered lists of a
 * WorkResumeReportViewModel. Each of those lists keeps its own employee roster with no repeats. It
 * also produces a per-employee calendar grid that marks worked and extra-hour days. AddDay calls
 * AddEmployee once for the main list and once for each filtered list it fills.
 * GetWorkingDaysReport reads WorkResumeDto records through pLogic.CrudService, or returns fixed
 * sample rows when the portal demo parameter is set.
 */
using Localization = track.resources.Resources.Localization.Resx;

namespace track.application.Reporting
{
    #region Using

    using track.application.ReportViewModel;
    using track.domain.Constants;
    using track.domain.Entities;
    using track.domain.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using track.domain;
    using track.application.Dtos.Aggregates;
    using track.resources.Resources.Localization;
    using track.application.Models;
    using System.Data;
    using track.application.Helpers;

    #endregion

    /// <summary>
    ///  class to create work resume report
    /// </summary>
    public partial class WorkResumeReport : ReportBase
    {
        #region Private Methos

        /// <summary>
        /// Verificar se a marcação é Efetiva (M) ou Teórica (T)
        /// </summary>
        /// <param name="listMovements"></param>
        /// <param name="movementDate"></param>
        /// <returns></returns>
        public static string GetMovementLocation(List<MovementDto> listMovements, DateTime movementDate)
        {
            // Starts as an empty string, so a null list or a date with no match gives "" and
            // callers can append the result to a time text without further checks.
            var ret = "";

            if (listMovements != null)
            {
                // Matches on exact DateTime equality, time of day included, so a movement that
                // differs by even one second is not found. If several movements share the date,
                // the first one in list order decides the tag.
                var movement = listMovements.FirstOrDefault(x => x.Date == movementDate);

                if (movement != null)
                {
                    // Any movement type other than the devices identifier is tagged "(T)" whatever
                    // its justification. The justification is only checked for device movements.
                    if (movement.MovimentType != AppIdentifiers.idDevices)
                    {
                        ret = "(T)";
                    }
                    else if (movement.Justification == "Marcação Automática")
                    {
                        // C# string equality is ordinal and case-sensitive, so only a device
                        // movement whose justification equals this exact text is tagged "(A)".
                        ret = "(A)";
                    }
                    else
                    {
                        // Every other device movement is tagged "(M)", including one with a null
                        // or different justification.
                        ret = "(M)";
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Função com base o ID do funcionario, procura a função na data atual
        /// </summary>
        /// <param name="idEmployees"></param>
        /// <returns></returns>
        private string GetFunction(Guid idEmployees, bool getResume)
        {
            // Stays empty when getResume is false, when the repository returns nothing, or when no
            // career function is active right now. In those cases the employee lists show an empty
            // function.
            var function = string.Empty;

            if (getResume)
            {
                // Queries the repository with a one-element id list, and only when getResume is
                // true. Callers that pass false skip the database call entirely.
                var listCareerFunctions = pLogic.EmployeeRepository.GetEmployeeCareerFunctionListDto(new List<Guid>() { idEmployees });

                // Guards against both a null result and an empty list before looping.
                if (listCareerFunctions != null && listCareerFunctions.Count > 0)
                {
                    foreach (var careerFunction in listCareerFunctions)
                    {
                        // Both comparisons are strict and use local time. A function whose
                        // StartDate or EndDate equals the current instant exactly is not treated
                        // as active, and DateTime.Now is read twice. The first active entry in
                        // repository order wins because of the break below.
                        if (DateTime.Now > careerFunction.StartDate && DateTime.Now < careerFunction.EndDate)
                        {
                            // Resolves the name through the cached auxiliary tables. The
                            // null-conditional chain turns missing tables, a missing list or an
                            // unknown id into an empty string rather than an exception.
                            function = pLogic.AuxiliarTables?.CareerFunctions?.FirstOrDefault(x => x.IdCareerFunction == careerFunction.IdCareerFunction)?.Name ?? string.Empty;
                            break;
                        }
                    }
                }
            }

            return function;
        }


        /// <summary>
        /// Função que adiciona um dia ao resumo
        /// </summary>
        /// <param name="workResumeReportView"></param>
        /// <param name="employee"></param>
        /// <param name="departmentName"></param>
        /// <param name="function"></param>
        /// <param name="date"></param>
        private void AddDay(WorkResumeReportViewModel workResumeReportView,
                                            EmployeeDto employee,
                                            string departmentName,
                                            string function,
                                            DateTime date,
                                            Guid idWorkResume,
                                            bool addToAbsence = false,
                                            bool AddToExtraHours = false,
                                            bool AddToDelay = false,
                                            bool AddToFault = false,
                                            string movEntry1 = "",
                                            string movExit1 = "",
                                            string movEntry2 = "",
                                            string movExit2 = "",
                                            string movEntry3 = "",
                                            string movExit3 = "",
                                            string movEntry4 = "",
                                            string movExit4 = "",
                                            string movEntry5 = "",
                                            string movExit5 = "",
                                            string expectedHours = "",
                                            string efectiveHoursOriginal = "",
                                            string extraHours = "",
                                            string late = "",
                                            string extraInfo = "",
                                            string absenceInfo = "",
                                            bool hasErrors = false,
                                            float hoursExpectedWork = 0,
                                            float hoursEfectiveWork = 0,
                                            float hoursLateTime = 0,
                                            float hoursExtra = 0,
                                            string textColor = "",
                                            string backColor = "",
                                            string scheduleInfo = "",
                                            string packageHoursMonthBefore = "",
                                            string packageHoursBalanceDay = "",
                                            string packageHoursBalanceMonth = "",
                                            string packageHoursBalanceMonthAccumulated = "",
                                            DateTime? m1 = null,
                                            DateTime? m2 = null,
                                            DateTime? m3 = null,
                                            DateTime? m4 = null,
                                            DateTime? m5 = null,
                                            DateTime? m6 = null,
                                            DateTime? m7 = null,
                                            DateTime? m8 = null,
                                            DateTime? m9 = null,
                                            DateTime? m10 = null,
                                            DateTime? startOfDay = null,
                                            DateTime? endOfDay = null,
                                            string nightWork = "",
                                            string extraHoursOriginalValue = "",
                                            string extraHoursManualValue = "",
                                            string packageHoursBalanceDayManual = "",
                                            Guid? idHoursPackageResume = null,
                                            string packageHoursBalanceDayOriginal = "",
                                            bool closed = false,
                                            string movementsDetails = "",
                                            bool exists = false,
                                            bool faults = false,
                                            string extraHoursDefault = "",
                                            string extraHoursFirstExtraHour = "",
                                            string extraHoursSecondExtraHour = "",
                                            string extraHoursThirdExtraHour = "",
                                            string extraHoursSaturdays = "",
                                            string extraHoursSundays = "",
                                            string extraHoursHolidays = "",
                                            string extraHoursDay = "",
                                            string extraHoursNight = "",
                                            string extraHoursNocturnal = "",
                                            string extraHoursUntilLimit = "",
                                            string extraHoursAfterLimit = "",
                                            string extraHoursOnDayOff = "",
                                            string extraHoursWorkOnHolidays = "",
                                            string extraHoursWorkOnSundays = "",
                                            string extraHoursWorkOnSaturdays = "",
                                            string extraHoursFirstExtraHourNight = "",
                                            string extraHoursSecondExtraHourNight = "",
                                            string extraHoursOnDayOffNight = "",
                                            string zones = "",
                                            bool efectiveWorkHoursManual = false,
                                            string efectiveWorkHoursManualValue = "",
                                            string efectiveHours = "",
                                            string fullEfectiveWorkHours = "",
                                            bool closedToEmployees = false,
                                            string observations = "",
                                            string diurnalWork = "",
                                            string hasVacations = "",
                                            string hasAbsences = "",
                                            string isDayOff = "")
        {
            // Builds one day row from the employee identity, the formatted date, the week-day name
            // and week value from BusinessCalendarHelper, and every caller value. Nullable
            // arguments get defaults: each null m1 to m10 becomes AppConstants.GetMinimunDate(),
            // and a null startOfDay becomes midnight of date. A null endOfDay becomes
            // AppConstants.GetEndDay(date), and a null idHoursPackageResume becomes Guid.Empty.
            var day = new WorkResumeDayViewModel
            {
                IdWorkResume = idWorkResume,
                IdEmployee = employee.IdEmployees,
                Number = employee.Number,
                Name = employee.Name,
                RhEmployeeNumber = employee.RhEmployeeNumber,
                Department = departmentName,
                Date = date,
                DateStr = DateTimeHelper.DateTimeToStringOnlyDate(date),
                WeekDayName = BusinessCalendarHelper.GetWeekDayName(date, 0),
                WeekCalc = BusinessCalendarHelper.GetWeekCalc(date),
                MovEntry1 = movEntry1,
                MovExit1 = movExit1,
                MovEntry2 = movEntry2,
                MovExit2 = movExit2,
                MovEntry3 = movEntry3,
                MovExit3 = movExit3,
                MovEntry4 = movEntry4,
                MovExit4 = movExit4,
                MovEntry5 = movEntry5,
                MovExit5 = movExit5,

                ExpectedHours = expectedHours,
                EfectiveHoursOriginal = efectiveHoursOriginal,
                ExtraHours = extraHours,
                Late = late,
                ExtraInfo = extraInfo,
                AbsenceInfo = absenceInfo,
                HasErrors = hasErrors,
                HoursExpectedWork = hoursExpectedWork,
                HoursEfectiveWork = hoursEfectiveWork,
                HoursLateTime = hoursLateTime,
                HoursExtra = hoursExtra,
                TextColor = textColor,
                BackColor = backColor,
                ScheduleInfo = scheduleInfo,

                PackageHoursMonthBefore = packageHoursMonthBefore,
                PackageHoursBalanceDay = packageHoursBalanceDay,
                PackageHoursBalanceMonth = packageHoursBalanceMonth,
                PackageHoursBalanceMonthAccumulated = packageHoursBalanceMonthAccumulated,
                M1 = m1 == null ? AppConstants.GetMinimunDate() : (DateTime)m1,
                M2 = m2 == null ? AppConstants.GetMinimunDate() : (DateTime)m2,
                M3 = m3 == null ? AppConstants.GetMinimunDate() : (DateTime)m3,
                M4 = m4 == null ? AppConstants.GetMinimunDate() : (DateTime)m4,
                M5 = m5 == null ? AppConstants.GetMinimunDate() : (DateTime)m5,
                M6 = m6 == null ? AppConstants.GetMinimunDate() : (DateTime)m6,
                M7 = m7 == null ? AppConstants.GetMinimunDate() : (DateTime)m7,
                M8 = m8 == null ? AppConstants.GetMinimunDate() : (DateTime)m8,
                M9 = m9 == null ? AppConstants.GetMinimunDate() : (DateTime)m9,
                M10 = m10 == null ? AppConstants.GetMinimunDate() : (DateTime)m10,
                StartOfDay = startOfDay ?? date.Date,
                EndOfDay = endOfDay ?? AppConstants.GetEndDay(date),
                NightWork = nightWork,
                ExtraHoursOriginalValue = extraHoursOriginalValue,
                ExtraHoursManualValue = extraHoursManualValue,
                PackageHoursBalanceDayManual = packageHoursBalanceDayManual,
                IdHoursPackageResume = idHoursPackageResume == null ? Guid.Empty : (Guid)idHoursPackageResume,
                PackageHoursBalanceDayOriginal = packageHoursBalanceDayOriginal,
                Closed = closed,
                MovementsDetails = movementsDetails,
                Exists = exists,
                Faults = faults,
                ExtraHoursDefault = extraHoursDefault,
                ExtraHoursFirstExtraHour = extraHoursFirstExtraHour,
                ExtraHoursSecondExtraHour = extraHoursSecondExtraHour,
                ExtraHoursThirdExtraHour = extraHoursThirdExtraHour,
                ExtraHoursSaturdays = extraHoursSaturdays,
                ExtraHoursSundays = extraHoursSundays,
                ExtraHoursHolidays = extraHoursHolidays,
                ExtraHoursDay = extraHoursDay,
                ExtraHoursNight = extraHoursNight,
                ExtraHoursNocturnal = extraHoursNocturnal,
                ExtraHoursUntilLimit = extraHoursUntilLimit,
                ExtraHoursAfterLimit = extraHoursAfterLimit,
                ExtraHoursOnDayOff = extraHoursOnDayOff,
                ExtraHoursWorkOnHolidays = extraHoursWorkOnHolidays,
                ExtraHoursWorkOnSundays = extraHoursWorkOnSundays,
                ExtraHoursWorkOnSaturdays = extraHoursWorkOnSaturdays,
                ExtraHoursFirstExtraHourNight = extraHoursFirstExtraHourNight,
                ExtraHoursSecondExtraHourNight = extraHoursSecondExtraHourNight,
                ExtraHoursOnDayOffNight = extraHoursOnDayOffNight,
                Zones = zones,
                EfectiveWorkHoursManual = efectiveWorkHoursManual,
                EfectiveWorkHoursManualValue = efectiveWorkHoursManualValue,
                EfectiveHours = efectiveHours,
                FullEfectiveWorkHours = fullEfectiveWorkHours,
                ClosedToEmployees = closedToEmployees,
                Observations = observations,
                DiurnalWork = diurnalWork,
                HasVacations = hasVacations,
                HasAbsences = hasAbsences,
                IsDayOff = isDayOff,
            };

            // Adicionar o dia à lista de dias do funcionário
            workResumeReportView.DayViewModel.Add(day);

            // Adicionar o funcionário à lista de funcionários
            AddEmployee(workResumeReportView.SelectedEmployees, employee, departmentName, function);

            // Adicionar o dia à lista de Ausencias
            if (addToAbsence)
            {
                // The four flags are checked independently. One day can therefore sit in the main
                // list and in any mix of the absence, extra-hours, delay and fault lists. Each of
                // those lists also gets its own employee roster entry.
                workResumeReportView.DayAbsencesViewModel.Add(day);

                // Adicionar o funcionário à lista de funcionários
                AddEmployee(workResumeReportView.SelectedEmployeesAbsences, employee, departmentName, function);
            }

            // Adicionar o dia à lista de Horas Extras
            if (AddToExtraHours)
            {
                // Extra-hours list and roster are filled only when AddToExtraHours is true. The
                // roster entry is skipped if the employee is already listed there.
                workResumeReportView.DayExtraHoursViewModel.Add(day);

                // Adicionar o funcionário à lista de funcionários
                AddEmployee(workResumeReportView.SelectedEmployeesExtraHours, employee, departmentName, function);
            }

            // Adicionar o dia à lista de Atrasos
            if (AddToDelay)
            {
                // Delay list and its roster follow the same rule, driven by AddToDelay.
                workResumeReportView.DayDelaysViewModel.Add(day);

                // Adicionar o funcionário à lista de funcionários
                AddEmployee(workResumeReportView.SelectedEmployeesDelays, employee, departmentName, function);
            }

            // Adicionar o dia à lista de Faltas
            if (AddToFault)
            {
                // Fault list and its roster follow the same rule, driven by AddToFault.
                workResumeReportView.DayFaultsViewModel.Add(day);

                // Adicionar o funcionário à lista de funcionários
                AddEmployee(workResumeReportView.SelectedEmployeesFaults, employee, departmentName, function);
            }
        }



        /// <summary>
        /// Procedimento para adicionar o funcionário a uma lista de funcionários
        /// </summary>
        /// <param name="selectedEmployees"></param>
        /// <param name="employee"></param>
        /// <param name="departmentName"></param>
        /// <param name="function"></param>
        private void AddEmployee(List<WorkResumeEmployeeViewModel> selectedEmployees,
                                            EmployeeDto employee,
                                            string departmentName,
                                            string function)
        {
            // Adicionar o funcionário à lista de funcionários
            if (!selectedEmployees.Any(x => x.IdEmployee == employee.IdEmployees))
            {
                // Adds an entry only when no entry with the same IdEmployee exists yet, so the
                // first call for an employee fixes its department and function in that roster.
                // Later calls with other values change nothing. The Any check scans the whole list
                // each time.
                selectedEmployees.Add(new WorkResumeEmployeeViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = departmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber,
                    Function = function
                });
            }
        }
        #endregion

        /// <summary>
        /// Returns one row per employee with one cell per calendar day from startDate to endDate. A
        /// cell reads "W" when effective hours were recorded and gains "E" when approved extra
        /// hours exist. The row also holds three day counts formatted as text.
        /// </summary>
        public List<DaysHoursReportViewModel> GetWorkingDaysReport(List<EmployeeReportDto> employeeReportList, DateTime startDate, DateTime endDate)
        {
            // In demo mode the inputs are ignored and fixed sample rows are returned. No
            // repository query runs on this branch.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                var ret = new List<DaysHoursReportViewModel>();

                // Overwrites the requested range with a fixed 31-day month, so the sample grid has
                // the same size on every call.
                startDate = new DateTime(2025, 1, 1);
                endDate = new DateTime(2025, 1, 31);

                // The summary texts of this sample row are fixed strings and are not computed from
                // the day codes set below.
                var employee1 = new DaysHoursReportViewModel
                {
                    IdEmployee = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787"),
                    Number = 1000,
                    Name = "Rui Carvalho",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1000",
                    MinWorkHours = "22 dias",
                    TotalWorkHours = "15 dias",
                    TotalExtraHours = "3 dias"
                };

                // Loop para criar a lista de dias
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    // Each sample cell starts blank with white background and black text in hex
                    // form. Only the day numbers listed in the switch receive a code.
                    var day = new DaysHoursReportViewModelDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // Switches on the day of the month. Any day not listed keeps its empty value,
                    // which is how the real branch shows a day with no recorded work.
                    switch (currentDate.Day)
                    {
                        // Dias de trabalho
                        case 2:
                        case 3:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 13:
                        case 14:
                        case 15:
                        case 17:
                        case 21:
                        case 23:
                        case 27:
                        case 28:
                            // "W" is the same code the real branch writes for a day with effective
                            // hours.
                            day.Value = "W";
                            break;


                        // Dias de horas extra
                        case 4:
                        case 19:
                            // "E" alone marks a day with extra hours but no effective-hours mark.
                            day.Value = "E";
                            break;

                        // Dia de trabalho e horas extra
                        case 31:
                            // "WE" is the combined code the real branch produces when both marks
                            // apply to one day.
                            day.Value = "WE";
                            break;
                    }

                    employee1.Days.Add(day);
                }


                // The second sample row uses only "W" codes, so its grid shows no extra-hour days.
                var employee2 = new DaysHoursReportViewModel
                {
                    IdEmployee = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050"),
                    Number = 1001,
                    Name = "Paulo Sousa",
                    Department = "Departamento Desenvolvimento Software",
                    RhEmployeeNumber = "1001",
                    MinWorkHours = "22 dias",
                    TotalWorkHours = "10 dias",
                    TotalExtraHours = "0 dias"
                };

                // Loop para criar a lista de dias
                for (DateTime currentDate = startDate; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                {
                    var day = new DaysHoursReportViewModelDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"

                    };

                    switch (currentDate.Day)
                    {
                        // Dias de trabalho
                        case 8:
                        case 9:
                        case 10:
                        case 16:
                        case 17:
                        case 22:
                        case 23:
                        case 27:
                        case 28:
                        case 30:
                            day.Value = "W";
                            break;
                    }

                    employee2.Days.Add(day);
                }


                // Both sample rows are returned in this fixed order.
                ret.Add(employee1); ret.Add(employee2);
                return ret;
            }

            // Moves start to midnight and end to AppConstants.GetEndDay. The Between filter then
            // includes resumes stored later on the last day, and the day loop below reaches that
            // last date.
            startDate = startDate.Date;
            endDate = AppConstants.GetEndDay(endDate);

            // Result list for the real branch. It is returned empty when there are no employees.
            var ret2 = new List<DaysHoursReportViewModel>();

            // A null or empty employee list returns an empty result before any query is made.
            if (employeeReportList == null || employeeReportList.Count == 0)
            {
                return ret2;
            }

            // Lista de Funcionários
            var listIdEmployees = employeeReportList.Select(x => x.IdEmployees).ToList();

            // Lista de Resumos
            var workResume = pLogic.CrudService.GetByFilters<WorkResumeDto>(new CrudFilter[]
                    {
                        CrudFilter.In(nameof(WorkResumeDto.IdEmployee), listIdEmployees),
                        CrudFilter.Between(nameof(WorkResumeDto.Date), startDate, endDate)
                    },
                                                    new CrudOrderBy[]
                                                    {
                                                        CrudOrderBy.Ascending(nameof(WorkResumeDto.IdEmployee)),
                                                        CrudOrderBy.Ascending(nameof(WorkResumeDto.Date))
                                                    });


            // Rows are produced in the order of employeeReportList, not in the IdEmployee order of
            // the query. Each employee is filtered out of the single preloaded resume list instead
            // of being queried separately.
            foreach (var employee in employeeReportList)
            {
                // Valores Resumo
                var totalMinWorkHours = 0;
                // These totals count days, adding one per qualifying resume, not hours or minutes.
                var totalEfectiveWorkHours = 0;
                var totalExtraHours = 0;

                // Lista de resumos de um funcionário
                var employeeResumeList = workResume.Where(x => x.IdEmployee == employee.IdEmployees).ToList();

                // Identity and department come from the report DTO. The function and repository
                // lookups used by AddEmployee are not used here.
                var employeeDay = new DaysHoursReportViewModel
                {
                    IdEmployee = employee.IdEmployees,
                    Number = employee.Number,
                    Name = employee.Name,
                    Department = employee.DepartmentName,
                    RhEmployeeNumber = employee.RhEmployeeNumber
                };

                // Walks one calendar day at a time. Because endDate was moved to the end of its
                // day, the final date is included. For example, a range from the 1st to the 3rd
                // gives three cells.
                DateTime currentDate = startDate;

                // Each pass adds exactly one cell, so the row has as many cells as the range has
                // days, whether or not resumes exist.
                while (currentDate <= endDate)
                {
                    // Cells with no resume keep this blank value and the hex white and black
                    // colours.
                    var day = new DaysHoursReportViewModelDaysViewModel
                    {
                        Day = currentDate.Day,
                        DayOfWeek = currentDate.DayOfWeek,
                        Value = string.Empty,
                        BackgroundColor = "#FFFFFF",
                        ForegroundColor = "#000000"
                    };

                    // Resumo do Dia
                    var resume = employeeResumeList.FirstOrDefault(x => x.Date.Date == currentDate.Date);

                    // Without a resume the cell stays blank and none of the three counters change.
                    // When a date has more than one resume, FirstOrDefault uses the first in query
                    // order.
                    if (resume != null)
                    {
                        // Counts a day toward the minimum total whenever expected time is
                        // positive, whether or not the employee worked. A missed workday therefore
                        // still raises this total.
                        if (resume.MinWorkHoursTimeSpan.TotalMinutes > 0)
                        {
                            totalMinWorkHours += 1;
                        }

                        // Any positive effective time marks the day "W" and counts it once,
                        // however long the time is.
                        if (resume.EfectiveWorkHoursTimeSpan.TotalMinutes > 0)
                        {
                            day.Value = "W";
                            totalEfectiveWorkHours += 1;
                        }

                        // Extra time counts only when approved and positive. It is appended to the
                        // value, so a cell ends as "", "W", "E" or "WE".
                        if (resume.ExtraHoursAproved)
                        {
                            if (resume.ExtraHoursToDisplayTimeSpan.TotalMinutes > 0)
                            {
                                totalExtraHours += 1;
                                day.Value += "E";
                            }
                        }

                        // Colours come from the resume when set. Otherwise the fallbacks are the
                        // names "White" and "Black", not the hex values used for days without a
                        // resume.
                        day.BackgroundColor = string.IsNullOrEmpty(resume.BackColor) ? "White" : resume.BackColor;
                        day.ForegroundColor = string.IsNullOrEmpty(resume.TextColor) ? "Black" : resume.TextColor;
                    }

                    // The cell is added even when no resume was found, so the day columns stay
                    // aligned across employees.
                    employeeDay.Days.Add(day);

                    // Avançar para o próximo dia
                    currentDate = currentDate.AddDays(1);
                }

                // Formats each total as the count, a space and the localized day word in lower
                // case using the current culture. Eight qualifying days give "8 " followed by that
                // word.
                employeeDay.MinWorkHours = $"{totalMinWorkHours} {Localization.Days.ToLower()}";
                employeeDay.TotalWorkHours = $"{totalEfectiveWorkHours} {Localization.Days.ToLower()}";
                employeeDay.TotalExtraHours = $"{totalExtraHours} {Localization.Days.ToLower()}";

                ret2.Add(employeeDay);


            }

            // Holds one row per input employee, in input order, or is empty when no employees were
            // given.
            return ret2;

        }
    }
}
