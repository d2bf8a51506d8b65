/*
 * Builds a per-day work summary view model for a list of employees over a date range, with
 * optional per-employee totals. One repository call returns the day rows for all employees, and
 * two optional queries add extra-hour entries and hour-package data. Each employee is then walked
 * day by day from the start date to the end date. A day with a stored row becomes a detailed row
 * with punch times, hours, extra hours and hour-package balances. A day without one can become a
 * filler row when the report parameters ask for every day. The per-day results are accumulated
 * into running totals that feed the optional summary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace track.application.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Returns a model whose lists are always created, even when nothing is found. The flags
        /// only change what goes into the rows: colour, absence wording, movement texts, zones and
        /// extra-hour columns. getParamExtraHours and getResume also decide whether extra-hour
        /// entries are loaded at all. Report-wide behaviour also depends on
        /// pLogic.Parameters.ParametersDto and the current role in pLogic.EmployeeDetails, so the
        /// same arguments can give different rows under different settings or users.
        /// </summary>
        public WorkResumeReportViewModel GetWorkResumeReport(
            List<Guid> idEmployeeList,
            DateTime startDate,
            DateTime endDate,
            bool showColor = true,
            bool showAbsenceDetails = false,
            bool showAbsenceCode = false,
            bool showAbsenceOnlyName = false,
            bool showMovementsDetails = false,
            bool showMovementsDetailsInObservations = false,
            bool randomId = false,
            bool getParamExtraHours = false,
            bool showMovementsOrigin = false,
            bool showZones = false,
            bool includeLateOnFault = false,
            bool paramExtraHoursFormatHHmm = false,
            bool extraHoursSaturdaySundayHolidayHasDayOff = false,
            bool getResume = false)
        {

            // The start is cut to midnight and the end is widened with GetEndDay. The day loop
            // below compares only the date parts, so both ends of the range are included.
            startDate = startDate.Date;
            endDate = endDate.GetEndDay();

            WorkResumeReportViewModel report = new WorkResumeReportViewModel()
            {
                DayAbsencesViewModel = new List<WorkResumeDayViewModel>(),
                DayDelaysViewModel = new List<WorkResumeDayViewModel>(),
                DayExtraHoursViewModel = new List<WorkResumeDayViewModel>(),
                DayFaultsViewModel = new List<WorkResumeDayViewModel>(),
                DayViewModel = new List<WorkResumeDayViewModel>(),
                SelectedEmployees = new List<WorkResumeEmployeeViewModel>(),
                SelectedEmployeesAbsences = new List<WorkResumeEmployeeViewModel>(),
                SelectedEmployeesDelays = new List<WorkResumeEmployeeViewModel>(),
                SelectedEmployeesExtraHours = new List<WorkResumeEmployeeViewModel>(),
                SelectedEmployeesFaults = new List<WorkResumeEmployeeViewModel>(),
                Totals = new List<WorkResumeTotalViewModel>(),
            };

            // A null or empty employee list returns the empty but fully built model rather than
            // null, so callers can always iterate its lists.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
            {
                return report;
            }

            // The schedule window runs from ten days before the start to the end of the day after
            // endDate. It is used only for the schedule dictionary built per employee; every other
            // query uses the plain startDate..endDate range.
            DateTime beginDate = startDate.Date.AddDays(-10);
            DateTime finishDate = endDate.AddDays(1).GetEndDay(); 

            // A single aggregate query covers every requested employee. Each item carries one
            // day's work resume plus the related schedule, work information, hour-package resume,
            // extra hours, movements, absences, vacations and department. Everything below filters
            // this list in memory per employee and per date.
            List<WorkResumeAggregateDto> list =
                pLogic.WorkResumeRepository.GetWorkResumeAggregate(idEmployeeList, startDate, endDate, false, false, false, false, false, false, true);

            // Extra-hour entries are fetched only when the per-type columns (getParamExtraHours)
            // or the summary totals (getResume) need them. Otherwise an empty list is used, so
            // both later consumers see no entries instead of null.
            List<ExtraHourDto> listExtraHours = (getParamExtraHours || getResume) ? pLogic.CrudService.GetByFilters<ExtraHourDto>(new CrudFilter[]
                {
                    CrudFilter.In<Guid>(nameof(ExtraHourDto.IdEmployees), idEmployeeList),
                    CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endDate)
                },
                new CrudOrderBy[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) }) : new List<ExtraHourDto>();

            // The ordering by employee ascending and then date descending matters. The per-day
            // lookup below takes the first package dated before the current day, and with this
            // order that is the most recent one.
            List<HourPackageDto> listHourPackage =
                pLogic.CrudService.GetByFilter<HourPackageDto>(CrudFilter.In<Guid>(nameof(HourPackageDto.IdEmployee), idEmployeeList),
                new CrudOrderBy[] { CrudOrderBy.Ascending(nameof(HourPackageDto.IdEmployee)), CrudOrderBy.Desc(nameof(HourPackageDto.Date)) });

            // Request data is read from the first day of the start month, not from startDate.
            // However, only requests dated on a day inside the report range are ever matched in
            // the loop.
            DateTime initialDateForBalance = new DateTime(startDate.Year, startDate.Month, 1, 0, 0, 0);

            List<HourPackageResumeDto> listHourPackageResume = pLogic.HourPackageRepository.GetHourPackageResumeListDto(idEmployeeList, initialDateForBalance, endDate);

            // Each id in the list is processed on its own, so an id listed twice produces its
            // employee, day rows and totals twice.
            foreach (Guid idEmployee in idEmployeeList)
            {
                List<WorkResumeAggregateDto> listOfEmployee = list.Where(x => x.WorkResume.IdEmployee == idEmployee).ToList();
                List<ExtraHourDto> listExtraHoursOfEmployee = listExtraHours.Where(x => x.IdEmployees == idEmployee).ToList();
                // The employee must exist in the cached auxiliary table. If it does not, the
                // employee is skipped entirely, even when day rows exist for it.
                EmployeeDto employeeDto = pLogic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);

                // Without a cached employee and at least one aggregate row in the range, nothing
                // at all is added for this employee. That includes the filler rows that
                // AllDaysInReports would otherwise produce.
                if (employeeDto != null && listOfEmployee != null && listOfEmployee.Count > 0)
                {
                    // Absences, movements, vacations and department are read once from the first
                    // aggregate row and reused for every day of this employee. Per-day matching is
                    // done later by filtering these lists on dates.
                    WorkResumeAggregateDto auxDto = listOfEmployee.FirstOrDefault();

                    List<AbsenceWithReasonDto> listAbsences = auxDto.Absences;
                    List<MovementDto> listMovements = auxDto.Moviments;
                    List<VacationDto> listVacations = auxDto.Vacations;
                    DepartmentDto departmentDto = auxDto.Department;

                    // The function text is computed once per employee and passed to every row,
                    // employee entry and total for that employee.
                    string function = GetFunction(idEmployee, getResume);

                    AddEmployee(report.SelectedEmployees, employeeDto, departmentDto.Name, function);

                    // These employee-specific settings provide the hour-package caps applied to
                    // the balance further down.
                    EmployeeParameterSettings employeeParameters = pLogic.Core.GetEmployeeParametersDto(employeeDto);

                    // The schedule dictionary is loaded only when ShowExpectedHoursInAllReportDays
                    // is on; otherwise it stays empty. It is read only in the branch for days that
                    // have no aggregate row.
                    Dictionary<DateTime, ScheduleDto> dict = !pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays ?
                        new Dictionary<DateTime, ScheduleDto>() : pLogic.Core.GetSchedulesDictionary(idEmployee, beginDate, finishDate);

                    // These running totals grow over the employee's days that have an aggregate
                    // row and are reported only when getResume is set. Days without a row never
                    // add to them.
                    TimeSpan totalHoursScheduleEmployee = new TimeSpan();
                    TimeSpan totalEffectiveHoursEmployee = new TimeSpan();
                    TimeSpan totalExtraHoursEmployee = new TimeSpan();

                    DateTime currentDate = startDate.Date;

                    // The loop steps one day at a time and includes the last day, because
                    // endDate.Date is compared with <=.
                    while (currentDate <= endDate.Date)
                    {
                        // If several aggregate rows share a date, only the first one found is used
                        // for that day.
                        WorkResumeAggregateDto auxDtoDate = listOfEmployee.FirstOrDefault(x => x.WorkResume.Date.Date == currentDate.Date);

                        if (auxDtoDate != null)
                        {
                            WorkResumeDto WorkResumes = auxDtoDate.WorkResume;
                            HourPackageResumeDto hourPackageResumeDto = auxDtoDate.HoursPackageResume;
                            ScheduleDto scheduleDto = auxDtoDate.Schedule;
                            WorkInformationDto workInformationDto = auxDtoDate.WorkInformation;
                            // Extra-hour details and movements are narrowed to the row's own date.
                            // Later steps that need "today's" movements or extra hours work only
                            // from these two lists.
                            List<WorkResumeExtraHourDto> workResumeExtraHour = auxDtoDate.WorkResumeExtraHours.Where(x => x.Date.Date == auxDtoDate.WorkResume.Date.Date)?.ToList();
                            List<MovementDto> listMovementsDate = listMovements.Where(x => x.DatePointPt.Date == auxDtoDate.WorkResume.Date.Date)?.ToList();

                            string movementsTextInformations = string.Empty;
                            // Movement justifications are collected only when details are
                            // requested either as a column or in place of the observations.
                            // Otherwise the text stays empty for both uses.
                            if ((showMovementsDetails || showMovementsDetailsInObservations) && listMovementsDate != null && listMovementsDate.Count > 0)
                            {
                                foreach (MovementDto movementDto in listMovementsDate)
                                {
                                    // Fixed origin phrases are removed and the remainder is
                                    // trimmed, so only a free-text justification survives. For
                                    // example, "Mobile Late train" becomes "Late train". Non-empty
                                    // leftovers are appended as "text; " in movement order.
                                    string auxJustificationString = movementDto.Justification.Replace("Marcação Mobile", string.Empty).Replace("Mobile (Offline)", string.Empty).Replace("Mobile", string.Empty).Replace("Saída automática de horário", string.Empty).Replace("Marcação Automática", string.Empty).Replace("Portal, Página de marcação", string.Empty).Trim();
                                    if (!string.IsNullOrEmpty(auxJustificationString))
                                    {
                                        movementsTextInformations = movementsTextInformations + auxJustificationString + "; ";
                                    }
                                }
                            }

                            // Stays Guid.Empty unless the day's aggregate row carries an
                            // hour-package resume.
                            Guid idHourPackageResume = Guid.Empty;
                            string m1 = string.Empty, m2 = string.Empty, m3 = string.Empty, m4 = string.Empty, m5 = string.Empty, m6 = string.Empty, m7 = string.Empty, m8 = string.Empty, m9 = string.Empty, m10 = string.Empty;

                            // 2000-01-01 marks an unused punch slot. The date arrays passed to
                            // AddDay therefore hold this value for empty slots, while the matching
                            // text stays empty.
                            DateTime dateM1 = new DateTime(2000, 1, 1),
                                dateM2 = new DateTime(2000, 1, 1),
                                dateM3 = new DateTime(2000, 1, 1),
                                dateM4 = new DateTime(2000, 1, 1),
                                dateM5 = new DateTime(2000, 1, 1),
                                dateM6 = new DateTime(2000, 1, 1),
                                dateM7 = new DateTime(2000, 1, 1),
                                dateM8 = new DateTime(2000, 1, 1),
                                dateM9 = new DateTime(2000, 1, 1),
                                dateM10 = new DateTime(2000, 1, 1);

                            // Only a year after 2007 counts as a real punch, and the same test
                            // repeats for M1 to M10. A punch on or after midnight of the next day
                            // gets a trailing "*". With showMovementsOrigin, the movement location
                            // for that exact time is appended, looked up among the day's
                            // movements.
                            if (WorkResumes.M1.Year > 2007)
                            {
                                dateM1 = WorkResumes.M1;
                                m1 = WorkResumes.M1.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM1 >= currentDate.Date.AddDays(1)) { m1 += "*"; };
                                if (showMovementsOrigin) { m1 += GetMovementLocation(listMovementsDate, dateM1); }
                            }

                            if (WorkResumes.M2.Year > 2007)
                            {
                                dateM2 = WorkResumes.M2;
                                m2 = WorkResumes.M2.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM2 >= currentDate.Date.AddDays(1)) { m2 += "*"; };
                                if (showMovementsOrigin) { m2 += GetMovementLocation(listMovementsDate, dateM2); }
                            }

                            if (WorkResumes.M3.Year > 2007)
                            {
                                dateM3 = WorkResumes.M3;
                                m3 = WorkResumes.M3.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM3 >= currentDate.Date.AddDays(1)) { m3 += "*"; };
                                if (showMovementsOrigin) { m3 += GetMovementLocation(listMovementsDate, dateM3); }
                            }

                            if (WorkResumes.M4.Year > 2007)
                            {
                                dateM4 = WorkResumes.M4;
                                m4 = WorkResumes.M4.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM4 >= currentDate.Date.AddDays(1)) { m4 += "*"; };
                                if (showMovementsOrigin) { m4 += GetMovementLocation(listMovementsDate, dateM4); }
                            }

                            if (WorkResumes.M5.Year > 2007)
                            {
                                dateM5 = WorkResumes.M5;
                                m5 = WorkResumes.M5.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM5 >= currentDate.Date.AddDays(1)) { m5 += "*"; };
                                if (showMovementsOrigin) { m5 += GetMovementLocation(listMovementsDate, dateM5); }
                            }

                            if (WorkResumes.M6.Year > 2007)
                            {
                                dateM6 = WorkResumes.M6;
                                m6 = WorkResumes.M6.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM6 >= currentDate.Date.AddDays(1)) { m6 += "*"; };
                                if (showMovementsOrigin) { m6 += GetMovementLocation(listMovementsDate, dateM6); }
                            }

                            if (WorkResumes.M7.Year > 2007)
                            {
                                dateM7 = WorkResumes.M7;
                                m7 = WorkResumes.M7.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM7 >= currentDate.Date.AddDays(1)) { m7 += "*"; };
                                if (showMovementsOrigin) { m7 += GetMovementLocation(listMovementsDate, dateM7); }
                            }

                            if (WorkResumes.M8.Year > 2007)
                            {
                                dateM8 = WorkResumes.M8;
                                m8 = WorkResumes.M8.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM8 >= currentDate.Date.AddDays(1)) { m8 += "*"; };
                                if (showMovementsOrigin) { m8 += GetMovementLocation(listMovementsDate, dateM8); }
                            }

                            if (WorkResumes.M9.Year > 2007)
                            {
                                dateM9 = WorkResumes.M9;
                                m9 = WorkResumes.M9.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM9 >= currentDate.Date.AddDays(1)) { m9 += "*"; };
                                if (showMovementsOrigin) { m9 += GetMovementLocation(listMovementsDate, dateM9); }
                            }

                            if (WorkResumes.M10.Year > 2007)
                            {
                                dateM10 = WorkResumes.M10;
                                m10 = WorkResumes.M10.DateTimeToStringOnlyHourAbbreviated();
                                if (dateM10 >= currentDate.Date.AddDays(1)) { m10 += "*"; };
                                if (showMovementsOrigin) { m10 += GetMovementLocation(listMovementsDate, dateM10); }
                            }

                            // Expected hours and the full effective hours are turned into display
                            // strings. The full value is also shown on its own as
                            // actualHoursString.
                            string minWorkHoursString = WorkResumes.MinWorkHours.DateTimeToStringOnlyHourAbbreviated();
                            string actualHoursString = WorkResumes.FullEfectiveWorkHours.DateTimeToStringOnlyHourAbbreviated(true);

                            // The FullEffectiveHours parameter decides whether the effective
                            // column shows the full effective time or the regular effective time.
                            string efectiveHoursString = pLogic.Parameters.ParametersDto.FullEffectiveHours ? actualHoursString : WorkResumes.EfectiveWorkHours.DateTimeToStringOnlyHourAbbreviated(true);

                            bool efectiveHoursIsManual = WorkResumes.EfectiveWorkHoursManual;

                            string efectiveHoursManualValue = WorkResumes.EfectiveWorkHoursManualValue.DateTimeToStringOnlyHourAbbreviated();

                            // A manual value replaces the computed one only in the displayed
                            // variant and the employee total. The computed string is still passed
                            // to AddDay alongside it.
                            string efectiveHoursString_Showm = efectiveHoursIsManual ? efectiveHoursManualValue : efectiveHoursString;

                            // When the day's extra hours are approved, the stored display value is
                            // used as it is. Otherwise the block below rebuilds the value from the
                            // individually approved entries.
                            string extraHoursToSend = WorkResumes.ExtraHoursToDisplay;

                            #region Rounding of extra hours
                            // An unapproved day starts at "00:00". It changes only when approved
                            // extra-hour entries exist; if entries exist but none is approved, the
                            // sum stays at midnight and still formats as "00:00".
                            if (!WorkResumes.ExtraHoursAproved)
                            {
                                extraHoursToSend = "00:00";
                                if (workResumeExtraHour != null && workResumeExtraHour.Count > 0)
                                {
                                    // Summing starts from today's midnight, so the resulting Hour
                                    // and Minute read directly as the accumulated duration. Only
                                    // each entry's time of day is added.
                                    DateTime TimeNull = DateTime.Now.Date;

                                    foreach (var item in workResumeExtraHour)
                                    {
                                        if (item.ExtraHoursApproved)
                                        {
                                            TimeNull = TimeNull.AddHours(item.ExtraHours.Hour).AddMinutes(item.ExtraHours.Minute).AddSeconds(item.ExtraHours.Second);
                                        }
                                    }

                                    DateTime Time = TimeNull;

                                    // The rounding splits the hour into bands of
                                    // MinTimeForExtraHours minutes. It then moves the minute to a
                                    // band edge, either always down or to the nearer edge when
                                    // RoundExtraHoursUp is set. Seconds are cleared whenever a
                                    // move is made.
                                    if (pLogic.Parameters.ParametersDto.RoundExtraHours)
                                    {
                                        int minTimeForExtraHours = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
                                        // The number of bands comes from integer division. With 15
                                        // minutes there are 4 bands (0–15, 15–30, 30–45, 45–60);
                                        // with 20 minutes there are 3.
                                        int nCalculusTime = 60 / minTimeForExtraHours;

                                        for (int i = 0; i < nCalculusTime; i++)
                                        {
                                            // The first band covers minutes strictly between 0 and
                                            // the band size. A minute of exactly 0 is left as it
                                            // is.
                                            if (i == 0)
                                            {
                                                if (Time.Minute > 0 && Time.Minute < minTimeForExtraHours)
                                                {
                                                    if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                    {
                                                        // Half the band size is the threshold. A minute at
                                                        // or above it goes up to the band size, and a
                                                        // smaller minute drops to 0.
                                                        var differenceValue = this.pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                        if (Time.Minute >= differenceValue)
                                                        {
                                                            Time = Time.AddMinutes(minTimeForExtraHours - Time.Minute);
                                                            Time = Time.AddSeconds(-Time.Second);
                                                        }
                                                        else
                                                        {
                                                            Time = Time.AddMinutes(-Time.Minute);
                                                            Time = Time.AddSeconds(-Time.Second);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        Time = Time.AddMinutes(-Time.Minute);
                                                        Time = Time.AddSeconds(-Time.Second);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Later bands are tested with strict bounds. A
                                                // minute already on an edge, such as 30 with
                                                // 15-minute bands, is never moved, and a value
                                                // rounded onto an edge is not moved again by the
                                                // next band.
                                                if (Time.Minute > minTimeForExtraHours * i && Time.Minute < minTimeForExtraHours * (i + 1))
                                                {
                                                    if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp)
                                                    {
                                                        var differenceValue = this.pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
                                                        // With 15-minute bands and 40 minutes, band i=2
                                                        // matches and the offset is 10. That is at or above
                                                        // half, so 5 minutes are added, giving :45. Rounding
                                                        // down instead would subtract 10, giving :30.
                                                        var calculusDifference = Time.Minute - (minTimeForExtraHours * i);
                                                        if (calculusDifference >= differenceValue)
                                                        {
                                                            Time = Time.AddMinutes(minTimeForExtraHours - calculusDifference);
                                                            Time = Time.AddSeconds(-Time.Second);
                                                        }
                                                        else
                                                        {
                                                            var tempValue = Time.Minute;
                                                            Time = Time.AddMinutes((minTimeForExtraHours * i) - tempValue);
                                                            Time = Time.AddSeconds(-Time.Second);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Rounding down moves the minute to the lower edge
                                                        // of its band. For example, 40 becomes 30 with
                                                        // 15-minute bands.
                                                        var tempValue = Time.Minute;
                                                        Time = Time.AddMinutes((minTimeForExtraHours * i) - tempValue);
                                                        Time = Time.AddSeconds(-Time.Second);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Hours and minutes are padded to two digits. For example, 1
                                    // hour 5 minutes becomes "01:05", which matches the hh:mm
                                    // parsing used just below.
                                    extraHoursToSend = (Time.Hour < 10 ? "0" + Time.Hour : Time.Hour.ToString()) + ":" + (Time.Minute < 10 ? "0" + Time.Minute : Time.Minute.ToString());
                                }
                            }
                            #endregion


                            // Only strings that parse exactly as two-digit hh:mm add to the
                            // employee totals. A value in any other form is skipped silently
                            // rather than failing.
                            if (TimeSpan.TryParseExact(minWorkHoursString, @"hh\:mm", CultureInfo.InvariantCulture, out TimeSpan timeVal1))
                            {
                                totalHoursScheduleEmployee = totalHoursScheduleEmployee + timeVal1;
                            }

                            if (TimeSpan.TryParseExact(efectiveHoursString_Showm, @"hh\:mm", CultureInfo.InvariantCulture, out TimeSpan timeVal2))
                            {
                                totalEffectiveHoursEmployee = totalEffectiveHoursEmployee + timeVal2;
                            }

                            if (TimeSpan.TryParseExact(extraHoursToSend, @"hh\:mm", CultureInfo.InvariantCulture, out TimeSpan timeVal3))
                            {
                                totalExtraHoursEmployee = totalExtraHoursEmployee + timeVal3;
                            }


                            // The stored raw extra hours and the late time are formatted
                            // separately from extraHoursToSend. The late string also decides the
                            // late flag and the optional fault flag passed to AddDay.
                            string extraHoursString = WorkResumes.ExtraHours.DateTimeToStringOnlyHourAbbreviated(true);
                            string lateTimeString = WorkResumes.LateTime.DateTimeToStringOnlyHourAbbreviated();

                            // When showMovementsDetailsInObservations is set, the collected
                            // justifications replace the work information name, even if that
                            // collected text is empty.
                            string workInformationString = workInformationDto.Name;
                            if (showMovementsDetailsInObservations)
                            {
                                workInformationString = movementsTextInformations;
                            }

                            // Only one absence wording is chosen, in this order of precedence:
                            // details, then code, then name only. The plain description is the
                            // fallback.
                            string absenceInformationString = WorkResumes.AbsenceDescription;
                            if (showAbsenceDetails)
                            {
                                absenceInformationString = WorkResumes.AbsenceDescriptionDetails;
                            }
                            else if (showAbsenceCode)
                            {
                                absenceInformationString = WorkResumes.AbsenceDescriptionCode;
                            }
                            else if (showAbsenceOnlyName)
                            {
                                absenceInformationString = WorkResumes.AbsenceDescriptionOnlyName;
                            }

                            // A stored value of exactly 1 means the day has exceptions; any other
                            // value counts as none.
                            bool hasExceptions = WorkResumes.HasExceptions == 1 ? true : false;

                            bool fault = WorkResumes.Fault;

                            float hoursExpectedWork = WorkResumes.HoursExpectedWork;

                            // A manual effective value replaces the computed numeric hours as
                            // well, in the same way as the displayed string.
                            float hoursEfectiveWork = efectiveHoursIsManual ? WorkResumes.HoursEfectiveWorkManualValue : WorkResumes.HoursEfectiveWork;

                            float hoursLateTime = WorkResumes.HoursLateTime;

                            float hoursExtraHours = WorkResumes.HoursExtra;

                            string textColor = WorkResumes.TextColor;

                            string backColor = WorkResumes.BackColor;

                            // The numeric extra value is overwritten with total minutes taken from
                            // extraHoursToSend. For example, "01:30" gives 90. Any parse problem
                            // sets it to 0.
                            try
                            {
                                string[] timeArray = extraHoursToSend.Split(':');
                                hoursExtraHours = (Convert.ToInt32(timeArray[0]) * 60) + Convert.ToInt32(timeArray[1]);
                            }
                            catch
                            {
                                hoursExtraHours = 0;
                            }

                            #region HourPackage

                            // Each hour-package field defaults to "00:00" and keeps that value
                            // whenever its source data is absent for the day.
                            string packageHoursBalance = "00:00";
                            string packageHoursRequested = "00:00";
                            string packageHoursAproved = "00:00";
                            string packageHoursRequestedManual = "00:00";
                            string packageHoursBalanceWithRequests = "00:00";
                            string packageHoursResumeTotal = "00:00";

                            DateTime auxDate = currentDate.AddMonths(-1);

                            int packageMinutesBalance = 0;

                            // This is the latest package dated strictly before the current day,
                            // thanks to the descending date order used in the query. Its balance
                            // is the starting point for the day.
                            var hourPackageInfo = listHourPackage.FirstOrDefault(x => x.IdEmployee == idEmployee && currentDate.Date > x.Date.Date);
                            if (hourPackageInfo != null)
                            {
                                // The balance is then capped in turn by the quarter, month and
                                // year-transition limits. A limit applies only when it is positive
                                // and the balance exceeds it, and a negative balance is never
                                // raised.
                                packageMinutesBalance = (int)hourPackageInfo.Balance;

                                //If is a quarter of year, shows the balance of quarter to parameter (HourPackageMaxQuarterPass)
                                if (employeeParameters.HourPackageMaxQuarterPass > 0)
                                {
                                    // In January, May and September the balance is limited by the
                                    // quarter cap. For example, 600 minutes with a cap of 300
                                    // becomes 300.
                                    if (currentDate.Month == 1 || currentDate.Month == 5 || currentDate.Month == 9)
                                    {
                                        if (packageMinutesBalance > employeeParameters.HourPackageMaxQuarterPass && employeeParameters.HourPackageMaxQuarterPass > 0)
                                        {
                                            packageMinutesBalance = employeeParameters.HourPackageMaxQuarterPass;
                                        }
                                    }
                                }

                                //If have a max valeu to pass, sums only this valeu (HourPackageMaxMonthPass)
                                if (packageMinutesBalance > employeeParameters.HourPackageMaxMonthPass && employeeParameters.HourPackageMaxMonthPass > 0)
                                {
                                    // The month cap applies in every month after the quarter cap.
                                    // For example, 300 minutes with a month cap of 240 gives 240.
                                    packageMinutesBalance = employeeParameters.HourPackageMaxMonthPass;
                                }

                                //If is January first month and have minutes to transitionon year, uses the minutes of year transition(HourPackageYearTransitionMinutes)
                                if (currentDate.Month == 1 && packageMinutesBalance > employeeParameters.HourPackageYearTransitionMinutes && employeeParameters.HourPackageYearTransitionMinutes > 0)
                                {
                                    // In January the year-transition cap can reduce the balance
                                    // further still. For example, 240 minutes with a transition of
                                    // 120 gives 120.
                                    packageMinutesBalance = employeeParameters.HourPackageYearTransitionMinutes;
                                }


                                // Minutes are shown as signed hours and minutes. For example, -90
                                // minutes gives TotalHours -1.5, so the sign is "-", the hour part
                                // truncates to 1 and pads to "01", and the minutes give "30",
                                // resulting in "-01:30".
                                TimeSpan packageMinutesBalanceTime = TimeSpan.FromMinutes((int)packageMinutesBalance);
                                string packageNegativeSigButStringBalanceValue = "";
                                if (packageMinutesBalanceTime.TotalHours < 0)
                                {
                                    packageNegativeSigButStringBalanceValue = "-";
                                }

                                // The sign is taken from TotalHours and added once at the front.
                                // The "-" is stripped from both parts so it does not appear twice;
                                // hours above 99 simply produce more digits.
                                string packageHoursBalanceValue = ((int)(packageMinutesBalanceTime.TotalHours)).ToString().Replace("-", "");
                                if (packageHoursBalanceValue.Length < 2)
                                {
                                    packageHoursBalanceValue = "0" + packageHoursBalanceValue;
                                }

                                string packageMinutesBalanceValue = ((int)packageMinutesBalanceTime.Minutes).ToString().Replace("-", "");
                                if (packageMinutesBalanceValue.Length < 2)
                                {
                                    packageMinutesBalanceValue = "0" + packageMinutesBalanceValue;
                                }

                                packageHoursBalance = packageNegativeSigButStringBalanceValue + packageHoursBalanceValue + ":" + packageMinutesBalanceValue;
                            }

                            // All the employee's requests on this day are summed, using the manual total where a
                            // request is marked manual and the computed total otherwise.
                            List<HourPackageResumeDto> listHourPackageResumePerDay = listHourPackageResume.Where(x => x.IdEmployee == idEmployee && x.Date.Date == currentDate.Date).ToList();
                            // Requests are summed only for this employee and this exact day. When
                            // there are none, the requested and with-requests fields both stay
                            // "00:00".
                            if (listHourPackageResumePerDay != null && listHourPackageResumePerDay.Count > 0)
                            {
                                int auxPackageMinutesBalance = 0;
                                foreach (HourPackageResumeDto hourPackageResumeAux in listHourPackageResumePerDay)
                                {
                                    if (hourPackageResumeAux.Manual)
                                    {
                                        auxPackageMinutesBalance += (int)hourPackageResumeAux.TotalManual;
                                    }
                                    else
                                    {
                                        auxPackageMinutesBalance += (int)hourPackageResumeAux.Total;
                                    }
                                }

                                TimeSpan auxPackageMinutesBalanceTime = TimeSpan.FromMinutes((int)auxPackageMinutesBalance);
                                string auxPackageNegativeSigButStringBalanceValue = "";
                                if (auxPackageMinutesBalanceTime.TotalHours < 0)
                                {
                                    auxPackageNegativeSigButStringBalanceValue = "-";
                                }

                                string auxPackageHoursBalanceValue = ((int)(auxPackageMinutesBalanceTime.TotalHours)).ToString().Replace("-", "");
                                if (auxPackageHoursBalanceValue.Length < 2)
                                {
                                    auxPackageHoursBalanceValue = "0" + auxPackageHoursBalanceValue;
                                }

                                string auxPackageMinutesBalanceValue = ((int)auxPackageMinutesBalanceTime.Minutes).ToString().Replace("-", "");
                                if (auxPackageMinutesBalanceValue.Length < 2)
                                {
                                    auxPackageMinutesBalanceValue = "0" + auxPackageMinutesBalanceValue;
                                }

                                packageHoursRequested = auxPackageNegativeSigButStringBalanceValue + auxPackageHoursBalanceValue + ":" + auxPackageMinutesBalanceValue;




                                // The balance including requests adds the day's summed requests to
                                // the capped package balance found above. It is formatted the same
                                // way, so 120 requested plus a balance of -90 gives "00:30".
                                auxPackageMinutesBalance = auxPackageMinutesBalance + packageMinutesBalance;

                                auxPackageMinutesBalanceTime = TimeSpan.FromMinutes((int)auxPackageMinutesBalance);
                                auxPackageNegativeSigButStringBalanceValue = "";
                                if (auxPackageMinutesBalanceTime.TotalHours < 0)
                                {
                                    auxPackageNegativeSigButStringBalanceValue = "-";
                                }

                                auxPackageHoursBalanceValue = ((int)(auxPackageMinutesBalanceTime.TotalHours)).ToString().Replace("-", "");
                                if (auxPackageHoursBalanceValue.Length < 2)
                                {
                                    auxPackageHoursBalanceValue = "0" + auxPackageHoursBalanceValue;
                                }

                                auxPackageMinutesBalanceValue = ((int)auxPackageMinutesBalanceTime.Minutes).ToString().Replace("-", "");
                                if (auxPackageMinutesBalanceValue.Length < 2)
                                {
                                    auxPackageMinutesBalanceValue = "0" + auxPackageMinutesBalanceValue;
                                }

                                packageHoursBalanceWithRequests = auxPackageNegativeSigButStringBalanceValue + auxPackageHoursBalanceValue + ":" + auxPackageMinutesBalanceValue;
                            }

                            // The day's own hour-package resume, when present, supplies its id
                            // plus both its computed total and its manual total, each formatted as
                            // signed hh:mm.
                            if (hourPackageResumeDto != null)
                            {
                                idHourPackageResume = hourPackageResumeDto.IdHoursPackageResume;

                                TimeSpan auxPackageMinutesBalanceTime = TimeSpan.FromMinutes((double)hourPackageResumeDto.Total);
                                string auxPackageNegativeSigButStringBalanceValue = "";
                                if (auxPackageMinutesBalanceTime.TotalHours < 0)
                                {
                                    auxPackageNegativeSigButStringBalanceValue = "-";
                                }

                                string auxPackageHoursBalanceValue = ((int)(auxPackageMinutesBalanceTime.TotalHours)).ToString().Replace("-", "");
                                if (auxPackageHoursBalanceValue.Length < 2)
                                {
                                    auxPackageHoursBalanceValue = "0" + auxPackageHoursBalanceValue;
                                }

                                string auxPackageMinutesBalanceValue = ((int)auxPackageMinutesBalanceTime.Minutes).ToString().Replace("-", "");
                                if (auxPackageMinutesBalanceValue.Length < 2)
                                {
                                    auxPackageMinutesBalanceValue = "0" + auxPackageMinutesBalanceValue;
                                }

                                packageHoursResumeTotal = auxPackageNegativeSigButStringBalanceValue + auxPackageHoursBalanceValue + ":" + auxPackageMinutesBalanceValue;




                                auxPackageMinutesBalanceTime = TimeSpan.FromMinutes((double)hourPackageResumeDto.TotalManual);
                                auxPackageNegativeSigButStringBalanceValue = "";
                                if (auxPackageMinutesBalanceTime.TotalHours < 0)
                                {
                                    auxPackageNegativeSigButStringBalanceValue = "-";
                                }

                                auxPackageHoursBalanceValue = ((int)(auxPackageMinutesBalanceTime.TotalHours)).ToString().Replace("-", "");
                                if (auxPackageHoursBalanceValue.Length < 2)
                                {
                                    auxPackageHoursBalanceValue = "0" + auxPackageHoursBalanceValue;
                                }

                                auxPackageMinutesBalanceValue = ((int)auxPackageMinutesBalanceTime.Minutes).ToString().Replace("-", "");
                                if (auxPackageMinutesBalanceValue.Length < 2)
                                {
                                    auxPackageMinutesBalanceValue = "0" + auxPackageMinutesBalanceValue;
                                }

                                packageHoursRequestedManual = auxPackageNegativeSigButStringBalanceValue + auxPackageHoursBalanceValue + ":" + auxPackageMinutesBalanceValue;

                                // The approved value stays "00:00" unless the resume is approved.
                                // When it is, the manual flag picks which of the two totals is
                                // shown.
                                if (hourPackageResumeDto.Approved)
                                {
                                    if (hourPackageResumeDto.Manual)
                                    {
                                        packageHoursAproved = packageHoursRequestedManual;
                                    }
                                    else
                                    {
                                        packageHoursAproved = packageHoursResumeTotal;
                                    }

                                }
                            }

                            #endregion

                            // Night work is formatted directly with "HH:mm", so only its time of
                            // day is shown.
                            DateTime nightWorkDateTime = WorkResumes.NightWork;

                            string nightWork = nightWorkDateTime.ToString("HH:mm");

                            string extraHoursManualValueString = WorkResumes.ExtraHoursManualValue.DateTimeToStringOnlyHourAbbreviated();

                            bool closed = WorkResumes.Closed;
                            bool closedToEmployees = WorkResumes.ClosedToEmployees;
                            string observations = WorkResumes.Observations;

                            // The per-type extra-hour columns start as "00:00" in
                            // hours-and-minutes mode and as empty strings otherwise. A column
                            // keeps that default when no entry of its type exists for the day.
                            string auxghour01 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour02 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour03 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour04 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour05 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour06 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour07 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour08 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour09 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour10 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour11 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour12 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour13 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour14 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour15 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour16 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour17 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour18 = paramExtraHoursFormatHHmm ? "00:00" : "";
                            string auxghour20 = paramExtraHoursFormatHHmm ? "00:00" : "";

                            string movementsZoneText = "";

                            // Zone names of the day's movements are joined with " | ". Empty names
                            // are skipped, and nothing is collected when no zones are cached.
                            if (showZones && listMovementsDate != null && pLogic.AuxiliarTables.Zones != null && pLogic.AuxiliarTables.Zones.Count > 0)
                            {
                                foreach (var movDate in listMovementsDate)
                                {
                                    string zoneName = pLogic.Core.GetZoneName(movDate);
                                    if (!string.IsNullOrEmpty(zoneName))
                                    {
                                        movementsZoneText += movementsZoneText == "" ? zoneName : " | " + zoneName;
                                    }
                                }
                            }

                            // The per-type columns are filled only when requested and only from
                            // entries dated on the current day.
                            if (getParamExtraHours && listExtraHours != null && listExtraHours.Count > 0)
                            {
                                List<ExtraHourDto> listParamExtraHoursOfEmployee = listExtraHoursOfEmployee.Where(x => x.Date.Date == currentDate.Date).ToList();
                                if (listParamExtraHoursOfEmployee != null && listParamExtraHoursOfEmployee.Count > 0)
                                {
                                    decimal extraHoursDay = 0;
                                    foreach (ExtraHourDto extraHoursDto in listParamExtraHoursOfEmployee)
                                    {
                                        decimal quantity = extraHoursDto.Quantity;

                                        // Each value is the quantity multiplied by the type's
                                        // factor. A type missing from the cached table, or a
                                        // missing table, gives a factor of 0 and so a value of 0.
                                        decimal typeExtraHourInFull = quantity * (pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault(x => x.IdTypeExtraHours == extraHoursDto.IdTypeExtraHours)?.Factor ?? 0);

                                        // Values are shown either as hours and minutes via
                                        // Conversions or as a decimal rounded to two places. The
                                        // decimal text uses the current culture's formatting.
                                        string quantityValue = paramExtraHoursFormatHHmm ?
                                            Conversions.HoursToHourFormat(Convert.ToDouble(typeExtraHourInFull)) : Math.Round(typeExtraHourInFull, 2).ToString();

                                        // Each known type writes its own column. If two entries of
                                        // the same type fall on one day, the later entry
                                        // overwrites the earlier one instead of adding to it.
                                        // Types not listed here are ignored.
                                        if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDefault)
                                        {
                                            auxghour01 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHour)
                                        {
                                            auxghour02 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHour)
                                        {
                                            auxghour03 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursThirdExtraHour)
                                        {
                                            auxghour04 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSaturdays)
                                        {
                                            auxghour05 = quantityValue;
                                            // With extraHoursSaturdaySundayHolidayHasDayOff,
                                            // Saturday, Sunday and holiday amounts are also added
                                            // to the day-off sum while still filling their own
                                            // columns.
                                            if (extraHoursSaturdaySundayHolidayHasDayOff)
                                            {
                                                extraHoursDay = extraHoursDay + typeExtraHourInFull;
                                            }
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays)
                                        {
                                            auxghour06 = quantityValue;
                                            if (extraHoursSaturdaySundayHolidayHasDayOff)
                                            {
                                                extraHoursDay = extraHoursDay + typeExtraHourInFull;
                                            }
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays)
                                        {
                                            auxghour07 = quantityValue;
                                            if (extraHoursSaturdaySundayHolidayHasDayOff)
                                            {
                                                extraHoursDay = extraHoursDay + typeExtraHourInFull;
                                            }
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursDay)
                                        {
                                            auxghour08 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNight)
                                        {
                                            auxghour09 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal)
                                        {
                                            auxghour10 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursUntilLimit)
                                        {
                                            auxghour11 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursAfterLimit)
                                        {
                                            auxghour12 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOff)
                                        {
                                            // Day-off entries have no column of their own; they
                                            // feed only the day-off sum.
                                            extraHoursDay = extraHoursDay + typeExtraHourInFull;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays)
                                        {
                                            auxghour13 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays)
                                        {
                                            auxghour14 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays)
                                        {
                                            auxghour15 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursFirstExtraHourNight)
                                        {
                                            auxghour16 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSecondExtraHourNight)
                                        {
                                            auxghour17 = quantityValue;
                                        }
                                        else if (extraHoursDto.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursOnDayOffNight)
                                        {
                                            auxghour18 = quantityValue;
                                        }

                                    }
                                    // The day-off sum is formatted like the other columns. Note
                                    // that it is passed to AddDay right after auxghour12 and
                                    // before 13–18, so that position must stay in step with
                                    // AddDay's parameter order.
                                    auxghour20 = paramExtraHoursFormatHHmm ? Conversions.HoursToHourFormat(Convert.ToDouble(extraHoursDay)) : Math.Round(extraHoursDay, 2).ToString();
                                }
                            }


                            // When colour is off, fixed black text on a white background replaces
                            // the stored colours. This affects only days with an aggregate row;
                            // filler rows pick their own colours.
                            if (!showColor)
                            {
                                textColor = "Black";
                                backColor = "White";
                            }

                            // Night time is subtracted from the full effective time and passed on
                            // as hours and minutes.
                            var effectiveHoursWithoutNight = WorkResumes.FullEfectiveWorkHoursTimeSpan - WorkResumes.NightWorkTimeSpan;
                            bool isOnVacancies = WorkResumes.IsOnVacancies;
                            bool isOnAbsences = WorkResumes.IsOnAbsences;

                            // A day row is added unless the current role is limited to data rows
                            // and the parameter restricting such roles is on. Even then, days with
                            // exceptions are always kept.
                            if ((pLogic.EmployeeDetails.Role.OnlyIsDataBool == false || pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors == false) || hasExceptions == true)
                            {
                                // The row flags are computed here: extra hours present, late
                                // present, and a fault flag that is raised by exceptions or a
                                // fault, and by lateness when includeLateOnFault is set. The rest
                                // are the values computed above, and the argument order must match
                                // AddDay exactly.
                                AddDay(report, employeeDto, departmentDto.Name, function, WorkResumes.Date, WorkResumes.IdWorkResume, isOnAbsences, extraHoursToSend != "00:00", lateTimeString != "00:00", hasExceptions || fault || (includeLateOnFault && lateTimeString != "00:00"),
                                    m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, minWorkHoursString, efectiveHoursString, extraHoursToSend, lateTimeString, workInformationString, absenceInformationString, hasExceptions,
                                    hoursExpectedWork, hoursEfectiveWork, hoursLateTime, hoursExtraHours, textColor, backColor, scheduleDto.Name,
                                    packageHoursBalance, packageHoursAproved, packageHoursRequested, packageHoursBalanceWithRequests, dateM1, dateM2, dateM3, dateM4, dateM5,
                                    dateM6, dateM7, dateM8, dateM9, dateM10, WorkResumes.StartOfDay, WorkResumes.EndOfDay, nightWork, extraHoursString, extraHoursManualValueString,
                                    packageHoursRequestedManual, idHourPackageResume, packageHoursResumeTotal, closed, movementsTextInformations, true, fault,
                                    auxghour01, auxghour02, auxghour03, auxghour04, auxghour05, auxghour06, auxghour07, auxghour08, auxghour09, auxghour10, auxghour11, auxghour12,
                                    auxghour20, auxghour13, auxghour14, auxghour15, auxghour16, auxghour17, auxghour18,
                                    movementsZoneText,
                                    efectiveHoursIsManual, efectiveHoursManualValue, efectiveHoursString_Showm, actualHoursString, closedToEmployees, observations, effectiveHoursWithoutNight.TimeSpanToHourFormat(),
                                    isOnVacancies ? "S" : "N", isOnAbsences ? "S" : "N", scheduleDto.IdSchedules == AppIdentifiers.idSchedules ?"S":"N"
                                    );
                            }
                        }
                        else if (pLogic.Parameters.ParametersDto.AllDaysInReports || pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                        {
                            // For a day with no aggregate row, a filler row can be built when
                            // AllDaysInReports or ShowExpectedHoursInAllReportDays is on. Its
                            // bounds default to the whole calendar day.
                            DateTime startDay = currentDate;
                            DateTime endDay = startDay.GetEndDay();

                            string minWorkHoursString = "";
                            string absenceString = "";
                            string textColor = "";
                            string backColor = "";

                            string scheduleName = "";

                            bool hasAbsences = false;
                            bool hasVacations = false;

                            // The observation starts from the configured text for days without a
                            // schedule. For a holiday it may get " - " plus the holiday label
                            // appended when colours are shown.
                            string observation = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
                            if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
                            {
                                // The schedule from the dictionary is used only when the employee
                                // has a schedule that day and the day is not a holiday. It
                                // supplies the schedule name, the expected hours and the day
                                // bounds.
                                if (dict.ContainsKey(currentDate.Date) && dict[currentDate.Date].EmployeeHasSchedule && pLogic.Core.VerifyHolidays(currentDate, idEmployee) == false)
                                {
                                    ScheduleDto scheduleDto = dict[currentDate.Date];
                                    scheduleName = scheduleDto.Name;
                                    minWorkHoursString = scheduleDto.MinWorkHours.ToString("HH:mm");
                                    startDay = scheduleDto.StartOfDay;
                                    endDay = scheduleDto.EndOfDay;
                                    bool exempt = scheduleDto.Isento;
                                }

                                // Absences whose day span covers the current date mark the day.
                                // Their wording follows the same precedence as the detailed rows,
                                // and the first absence's reason supplies the colours.
                                List<AbsenceWithReasonDto> listAbsencesDate = listAbsences.Where(x => currentDate.Date >= x.Absence.StartDay.Date &&
                               currentDate.Date <= x.Absence.EndDay.Date).ToList();
                                if (listAbsencesDate != null && listAbsencesDate.Count > 0)
                                {
                                    AbsenceWithReasonDto absenceWithReasonDto = listAbsencesDate.First();

                                    hasAbsences = true;

                                    AddEmployee(report.SelectedEmployeesAbsences, employeeDto, departmentDto.Name, function);

                                    backColor = absenceWithReasonDto.Reason.BackColor;
                                    textColor = absenceWithReasonDto.Reason.TextColor;
                                    if (showAbsenceDetails)
                                    {
                                        absenceString = AbsenceHelper.BuildAbsenceInfo(listAbsencesDate, true);
                                    }
                                    else if (showAbsenceCode)
                                    {
                                        absenceString = AbsenceHelper.BuildAbsenceInfo(listAbsencesDate, false, true);
                                    }
                                    else if (showAbsenceOnlyName)
                                    {
                                        absenceString = AbsenceHelper.BuildAbsenceInfo(listAbsencesDate, false, false, true);
                                    }
                                    else
                                    {
                                        absenceString = AbsenceHelper.BuildAbsenceInfo(listAbsencesDate);
                                    }

                                }

                                // Vacations covering the day append the vacations label, using " |
                                // " as the separator when absence text exists. Absences and
                                // vacations are checked only when ShowExpectedHoursInAllReportDays
                                // is on.
                                hasVacations = listVacations.Where(x => currentDate.Date >= x.StartDay.Date &&
                                    currentDate.Date <= x.EndDay.Date).ToList().Count > 0;
                                if (hasVacations)
                                {
                                    absenceString = absenceString.Trim() == "" ? Resx.Vacations : (absenceString + " | " + Resx.Vacations);
                                }
                            }
                            // Without AllDaysInReports, a filler row appears only when a schedule
                            // supplied expected hours. Days off or holidays alone produce no row
                            // in that case.
                            if (pLogic.Parameters.ParametersDto.AllDaysInReports || minWorkHoursString != "")
                            {
                                string backColor_auto = String.Empty;
                                string textColor_auto = String.Empty;

                                // When ShowAbsencesColor is on, colours follow this priority:
                                // absence, then vacation, then holiday, then weekend. A weekday
                                // with none of these stays uncoloured.
                                if (pLogic.Parameters.ParametersDto.ShowAbsencesColor)
                                {
                                    if (hasAbsences)
                                    {
                                        textColor_auto = textColor;
                                        backColor_auto = backColor;
                                    }
                                    else if (hasVacations)
                                    {
                                        backColor_auto = pLogic.Parameters.ParametersDto.VacationsBackColor;
                                        textColor_auto = pLogic.Parameters.ParametersDto.VacationsTextColor;
                                    }
                                    else if (pLogic.Core.VerifyHolidays(currentDate, idEmployee))
                                    {
                                        backColor_auto = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                        textColor_auto = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                        observation += " - " + Resx.Holiday;
                                    }
                                    else if (BusinessCalendarHelper.IsWeekend(currentDate))
                                    {
                                        backColor_auto = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                        textColor_auto = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                                    }
                                }

                                // The role check matches the detailed rows, except that filler
                                // rows have no exceptions and so have nothing to override it.
                                if (pLogic.EmployeeDetails.Role.OnlyIsDataBool == false || pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors == false)
                                {
                                    // With randomId each filler row gets a new Guid. Otherwise
                                    // every filler row carries Guid.Empty.
                                    Guid newGuid = randomId ? Guid.NewGuid() : Guid.Empty;
                                    string minutesBalanceValue = "", extraHours = "", totalManual = "", totalManualApproved = "", actualHoursValue = "", effectiveWithoutNightValue = "",
                                    developmentHours = "",
                                    extraHoursDefault = "", extraHoursFirstExtraHour = "", extraHoursSecondExtraHour = "", extraHoursThirdExtraHour = "", extraHoursSaturdays = "", extraHoursSundays = "", extraHoursHolidays = "", extraHoursDay = "", extraHoursNight = "", extraHoursNocturnal = "",
                                    extraHoursUntilLimit = "", extraHoursAfterLimit = "", extraHoursOnDayOff = "", extraHoursWorkOnHolidays = "", extraHoursWorkOnSundays = "", extraHoursWorkOnSaturdays = "", extraHoursFirstExtraHourNight = "", extraHoursSecondExtraHourNight = "", extraHoursOnDayOffNight = "", movementsZone = "";
                                    // Filler rows pass empty text, zeros or nulls for punches,
                                    // hours, package values and extra-hour columns. Only the date,
                                    // bounds, expected hours, observation, absence text, colours,
                                    // schedule name and the vacation and absence markers carry
                                    // data. The final marker is always "S".
                                    AddDay(report, employeeDto, departmentDto.Name, function, currentDate, newGuid, hasAbsences, false, false, false,
                                        "", "", "", "", "", "", "", "", "", "", minWorkHoursString, "", "", "", observation, absenceString, false, 0, 0, 0, 0, textColor_auto, backColor_auto, scheduleName,
                                        minutesBalanceValue, extraHours, totalManual, totalManualApproved, null, null, null, null, null, null, null, null, null, null,
                                        startDay, endDay,
                                        "", "", "", developmentHours, null, "", false, "", false, false,
                                        extraHoursDefault, extraHoursFirstExtraHour, extraHoursSecondExtraHour, extraHoursThirdExtraHour, extraHoursSaturdays, extraHoursSundays, extraHoursHolidays, extraHoursDay, extraHoursNight, extraHoursNocturnal, extraHoursUntilLimit, extraHoursAfterLimit, extraHoursOnDayOff, extraHoursWorkOnHolidays,
                                        extraHoursWorkOnSundays, extraHoursWorkOnSaturdays, extraHoursFirstExtraHourNight, extraHoursSecondExtraHourNight, extraHoursOnDayOffNight, movementsZone,
                                        false, "", "", "",
                                        false, "", "", hasVacations ? "S" : "N", hasAbsences ? "S" : "N", "S");
                                }
                            }
                        }

                        // Advancing here runs for every day, whether a row was added or not, so
                        // the loop always reaches endDate.
                        currentDate = currentDate.AddDays(1);

                    }

                    // The summary is built once per employee after all of the employee's days have
                    // been processed, and only when getResume is set.
                    if (getResume)
                    {
                        decimal totalHoursExtra01 = 0, totalHoursExtra02 = 0;
                        decimal totalHoursExtraSunday = 0, totalHoursExtraHoliday = 0, totalHoursNocturnal = 0;

                        TimeSpan fault = new TimeSpan(), late = new TimeSpan();

                        // Fault and late totals add the hours and minutes of every absence in the
                        // employee's aggregate list whose reason is fault or late, without
                        // filtering by day.
                        foreach (var item in listAbsences)
                        {
                            if (item.Reason.IdReasons == AppIdentifiers.idReasonsFault)
                            {
                                fault = fault + new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0);
                            }

                            if (item.Reason.IdReasons == AppIdentifiers.idReasonsLate)
                            {
                                late = late + new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0);
                            }
                        }

                        // These totals use the raw quantity rounded to two decimals, without
                        // applying the type factor that the per-day columns use.
                        foreach (var extraHour in listExtraHoursOfEmployee)
                        {
                            decimal quantity = extraHour.Quantity;

                            decimal typeMultiplier = (this.pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Factor ?? 0);

                            // The factor is tested before the type id. An entry with a factor of
                            // 0.50 or 0.75 therefore counts toward the first or second total even
                            // when its type is Sunday, holiday or nocturnal.
                            if (typeMultiplier == 0.50m)
                            {
                                totalHoursExtra01 = totalHoursExtra01 + Math.Round(quantity, 2);
                            }
                            else if (typeMultiplier == 0.75m)
                            {
                                totalHoursExtra02 = totalHoursExtra02 + Math.Round(quantity, 2);
                            }
                            else if (extraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursSundays)
                            {
                                totalHoursExtraSunday = totalHoursExtraSunday + Math.Round(quantity, 2);
                            }
                            else if (extraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursHolidays)
                            {
                                totalHoursExtraHoliday = totalHoursExtraHoliday + Math.Round(quantity, 2);
                            }
                            else if (extraHour.IdTypeExtraHours == AppIdentifiers.idTypeExtraHoursNocturnal)
                            {
                                totalHoursNocturnal = totalHoursNocturnal + Math.Round(quantity, 2);
                            }
                        }

                        // The decimal totals use "0.##" in the invariant culture, so 2.5 prints as
                        // "2.5" and 3 as "3". Expected, effective and extra come from the hh:mm
                        // sums built during the day loop.
                        report.Totals.Add(new WorkResumeTotalViewModel()
                        {
                            IdEmployee = idEmployee,
                            Number = employeeDto.Number,
                            Name = employeeDto.Name,
                            Function = function,
                            Department = departmentDto.Name,
                            TotalExtraHours1 = totalHoursExtra01.ToString("0.##", CultureInfo.InvariantCulture),
                            TotalExtraHours2 = totalHoursExtra02.ToString("0.##", CultureInfo.InvariantCulture),
                            TotalExtraHoursSunday = totalHoursExtraSunday.ToString("0.##", CultureInfo.InvariantCulture),
                            TotalExtraHoursHoliday = totalHoursExtraHoliday.ToString("0.##", CultureInfo.InvariantCulture),
                            TotalNocturnal = totalHoursNocturnal.ToString("0.##", CultureInfo.InvariantCulture),
                            TotalInjustified = fault.TotalHours.ToString("0.##", CultureInfo.InvariantCulture),
                            TotalLate = late.TotalHours.ToString("0.##", CultureInfo.InvariantCulture),
                            Expected = totalHoursScheduleEmployee.TimeSpanToHourFormat(),
                            Efective = totalEffectiveHoursEmployee.TimeSpanToHourFormat(),
                            Extra = totalExtraHoursEmployee.TimeSpanToHourFormat()
                        });
                    }
                }
            }

            // The same model is returned for every outcome. Employees that were skipped simply
            // leave no entries in it.
            return report;
        }


    }

}
