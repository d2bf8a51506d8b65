/*
 * Builds comma-separated payroll rows, with movement kinds "H" for extra hours and "F" for
 * absences and vacations, and writes them as text lines. BuildRows loops over the requested
 * employees and, for each one, calls AppendExtraHours, AppendAbsences and AppendVacations in that
 * order. All three write into one shared row list, so later steps can see and merge into earlier
 * rows. Any exception is logged and rethrown, which aborts the whole build. AppendVacations picks
 * the part of each vacation that overlaps the filter, and ExpandVacationDays turns that part into
 * one row per scheduled, non-holiday weekday. Each row's duration comes from the employee's
 * schedule. BuildTxtUtf8 then writes only the number, code and duration of each row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport
{
    public static class SagePastelPortalExport
    {
        /// <summary>
        /// Mode values for BuildRows and GetFileName. ModeAll enables every source, and each other
        /// constant enables one. An unrecognised value enables none.
        /// </summary>
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;
        public const int ModeVacations = 3;

        /// <summary>
        /// Row fields are settable so that absence grouping can add hours to an existing row in
        /// place. The Portuguese display flags and HoursKind are carried on the row but are not
        /// written by BuildTxtUtf8.
        /// </summary>
        public sealed class Row
        {
            public string MovementKind { get; set; } = string.Empty;

            public string EmployeeNumber { get; set; } = string.Empty;

            public DateTime Date { get; set; }

            public string Code { get; set; } = string.Empty;

            public double DurationHours { get; set; }

            /// <summary>
            /// Duration is formatted to two decimals with a comma separator, e.g. 1.5 → "1,50".
            /// </summary>
            public string DurationDisplay => DurationHours.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');

            public string HoursKind { get; set; } = string.Empty;

            public string SubMealDisplay { get; set; } = string.Empty;

            public string SubShiftDisplay { get; set; } = string.Empty;

            public string ExcludeStatsDisplay { get; set; } = string.Empty;

            public string ExcludeProcessDisplay { get; set; } = string.Empty;
        }

        /// <summary>
        /// endInclusive bounds the extra-hour and absence queries, while filterEndDate (taken as a
        /// calendar day) bounds vacations. When exportDateAsEnd is true, every row is dated
        /// exportAsEndDateTime instead of its own date. groupAbsences merges absences with the same
        /// reason on the same day into one row.
        /// </summary>
        public static List<Row> BuildRows(ILogicContext logic, IReadOnlyList<Guid> employeeIdsOrdered, DateTime startDate, DateTime endInclusive, DateTime filterEndDate, DateTime exportAsEndDateTime, int mode, bool exportDateAsEnd, bool groupAbsences)
        {
            bool modeAll = mode == ModeAll;
            bool doExtraHours = modeAll || mode == ModeExtraHours;
            bool doAbsences = modeAll || mode == ModeAbsences;
            bool doVacations = modeAll || mode == ModeVacations;
            var employees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<EmployeeAggregateDto>();
            var rows = new List<Row>();
            // Time of day is dropped once here because the vacation checks compare calendar days
            // only.
            var filterEndDay = filterEndDate.Date;

            foreach (var id in employeeIdsOrdered)
            {
                var emp = employees.FirstOrDefault(e => e.IdEmployees == id);
                if (emp == null)
                {
                    continue;
                }

                var employeeDto = emp.Employee;
                var idList = new List<Guid> { id };

                if (doExtraHours)
                {
                    try
                    {
                        AppendExtraHours(logic, rows, employeeDto, idList, startDate, endInclusive, exportDateAsEnd, exportAsEndDateTime);
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SagePastelPortalExport extra hours", ex, "BuildRows");
                        // Rethrowing after logging means one failing employee or source stops the
                        // export instead of producing a partial file.
                        throw;
                    }
                }

                if (doAbsences)
                {
                    try
                    {
                        AppendAbsences(logic, rows, employeeDto, idList, startDate, endInclusive, exportDateAsEnd, exportAsEndDateTime, groupAbsences);
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SagePastelPortalExport absences", ex, "BuildRows");
                        throw;
                    }
                }

                if (doVacations)
                {
                    try
                    {
                        AppendVacations(logic, rows, employeeDto, startDate, filterEndDay, exportDateAsEnd, exportAsEndDateTime);
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SagePastelPortalExport vacations", ex, "BuildRows");
                        throw;
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Appends one "H" row per extra-hour record in the date range. The date order comes from
        /// the CRUD ordering, since no in-memory sort is applied here.
        /// </summary>
        private static void AppendExtraHours(ILogicContext logic, List<Row> rows, EmployeeDto employeeDto, List<Guid> idList, DateTime startDate, DateTime endInclusive, bool exportDateAsEnd, DateTime exportAsEndDateTime)
        {
            var extraHours = logic.CrudService.GetByFilters<ExtraHourDto>(
                new[]
                {
                    CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idList),
                    CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endInclusive)
                },
                new[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) });

            if (extraHours == null || extraHours.Count <= 0)
            {
                return;
            }

            // A positive per-employee minimum exports only the excess, and records at or below it
            // are skipped. For example, a minimum of 8 turns 10 into "2.00", while 8 yields
            // nothing. Unlike absences, the duration here is not rounded.
            int minHoursExport = logic.Core.GetMinExtraHoursToExport(employeeDto);
            foreach (var extraHoursDto in extraHours)
            {
                var qty = extraHoursDto.Quantity.ToString(CultureInfo.InvariantCulture);
                if (minHoursExport > 0)
                {
                    if (minHoursExport > extraHoursDto.Quantity)
                    {
                        continue;
                    }

                    decimal diff = extraHoursDto.Quantity - minHoursExport;
                    if (diff <= 0)
                    {
                        continue;
                    }

                    qty = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", diff);
                }

                var exportDate = exportDateAsEnd ? exportAsEndDateTime : extraHoursDto.Date;
                var durationHours = Conversions.GetDouble(qty, 0);
                rows.Add(new Row
                {
                    MovementKind = "H",
                    EmployeeNumber = GetEmployeeExportNumber(employeeDto),
                    Date = exportDate,
                    Code = logic.Core.GetCodeFromTypeExtraHours(extraHoursDto.IdTypeExtraHours),
                    DurationHours = durationHours,
                    HoursKind = "Horas",
                    SubMealDisplay = "Sim",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        /// <summary>
        /// Absence rows are dated by the absence end date unless exportDateAsEnd overrides it.
        /// Durations are exact fractional hours, e.g. 2h30 → 2.5.
        /// </summary>
        private static void AppendAbsences(ILogicContext logic, List<Row> rows, EmployeeDto employeeDto, List<Guid> idList, DateTime startDate, DateTime endInclusive, bool exportDateAsEnd, DateTime exportAsEndDateTime, bool groupAbsences)
        {
            var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(idList, startDate, endInclusive, null, 0, 1, true);
            if (absences == null)
            {
                return;
            }

            var empNumber = GetEmployeeExportNumber(employeeDto);
            foreach (var absence in absences)
            {
                var dateAbs = exportDateAsEnd ? exportAsEndDateTime : absence.EndDate;
                var ts = new TimeSpan(absence.Hours, absence.Minutes, 0);
                double durationHours = ts.TotalHours;

                if (groupAbsences)
                {
                    // Searches the whole shared list from the end for an "F" row with the same
                    // export number, reason code (ordinal comparison) and calendar day. A match
                    // absorbs the hours instead of adding a row. For example, 4h and then 4h30
                    // with the same reason on the same day become a single 8.5-hour row. The
                    // merged row keeps the meal flag set by the first absence.
                    var idx = rows.FindLastIndex(r =>
                        r.MovementKind == "F"
                        && r.EmployeeNumber == empNumber
                        && string.Equals(r.Code, absence.ReasonCode ?? string.Empty, StringComparison.Ordinal)
                        && r.Date.Date == dateAbs.Date);

                    if (idx >= 0)
                    {
                        rows[idx].DurationHours += durationHours;
                        continue;
                    }
                }

                // Absences of fewer than 8 whole hours get meal subsidy "Sim", and 8 hours or more
                // get "Não". Only the Hours part counts, so 7h59 is still "Sim".
                int breakTime = absence.Hours < 8 ? 0 : 1;
                rows.Add(new Row
                {
                    MovementKind = "F",
                    EmployeeNumber = empNumber,
                    Date = dateAbs,
                    Code = absence.ReasonCode ?? string.Empty,
                    DurationHours = durationHours,
                    HoursKind = "Horas",
                    SubMealDisplay = breakTime == 0 ? "Sim" : "Não",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        /// <summary>
        /// Vacations are fetched unfiltered and then classified against the filter window by
        /// calendar day. A vacation that starts inside the window is expanded from its own start.
        /// One that starts earlier but ends inside, or that strictly contains the window, is
        /// expanded from the first day of the window. For example, a vacation from day 3 to day 12
        /// with a filter from day 6 to day 20 starts its loop on day 6.
        /// </summary>
        private static void AppendVacations(ILogicContext logic, List<Row> rows, EmployeeDto employeeDto, DateTime filterStart, DateTime filterEndDay, bool exportDateAsEnd, DateTime exportAsEndDateTime)
        {
            var vacationsDto = logic.VacationRepository.GetVacationListDto(new List<Guid> { employeeDto.IdEmployees }, null, null, 1);
            if (vacationsDto == null || vacationsDto.Count == 0)
            {
                return;
            }

            var empNumber = GetEmployeeExportNumber(employeeDto);
            var vacationsCode = logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

            foreach (var vac in vacationsDto)
            {
                var startVacationsDate = vac.StartDate;
                var endVacationsDate = vac.EndDate;

                var overlapStartsInRange = startVacationsDate.Date >= filterStart.Date && startVacationsDate.Date <= filterEndDay;
                var overlapEndsInRange = endVacationsDate.Date >= filterStart.Date && endVacationsDate.Date <= filterEndDay;
                var filterInsideVacation = filterStart.Date > startVacationsDate.Date && filterStart.Date < endVacationsDate.Date
                                          && filterEndDay < endVacationsDate.Date && filterEndDay > startVacationsDate.Date;

                if (overlapStartsInRange)
                {
                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, empNumber, vac, startVacationsDate, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacationsCode);
                }
                else if (overlapEndsInRange)
                {
                    var startForLoop = startVacationsDate;
                    // Steps one day at a time so that the loop start keeps the vacation start's
                    // time of day. ExpandVacationDays relies on that time on the last day.
                    while (filterStart.Date > startForLoop.Date)
                    {
                        startForLoop = startForLoop.AddDays(1);
                    }

                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, empNumber, vac, startForLoop, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacationsCode);
                }
                else if (filterInsideVacation)
                {
                    var startForLoop = startVacationsDate;
                    while (filterStart.Date > startForLoop.Date)
                    {
                        startForLoop = startForLoop.AddDays(1);
                    }

                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, empNumber, vac, startForLoop, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacationsCode);
                }
            }
        }

        /// <summary>
        /// Schedules are loaded from the day before the start through the day after the end. The
        /// loop runs only while the date is inside both the filter window and the vacation, so it
        /// stops at the first day outside either. It emits nothing if the first date is already
        /// before the filter start.
        /// </summary>
        private static void ExpandVacationDays(ILogicContext logic, List<Row> rows, Guid idEmployees, string rhEmployeeNumber, VacationDto vac, DateTime startVacationsDate, DateTime endVacationsDate, DateTime filterStart, DateTime filterEndDay, bool exportDateAsEnd, DateTime exportAsEndDateTime, string vacCode)
        {
            var schedulesDictionary = logic.Core.GetSchedulesDictionary(idEmployees, startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1)));

            for (var vacationDate = startVacationsDate; vacationDate.Date >= filterStart.Date && vacationDate.Date <= filterEndDay && vacationDate.Date <= endVacationsDate.Date; vacationDate = vacationDate.AddDays(1))
            {
                // Unless vacations without a schedule are allowed, days with no schedule entry or
                // no schedule for the employee are skipped.
                if (!logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                {
                    if (!schedulesDictionary.ContainsKey(vacationDate.Date) || !schedulesDictionary[vacationDate.Date].EmployeeHasSchedule)
                    {
                        continue;
                    }
                }

                if (logic.Core.VerifyHolidays(vacationDate, idEmployees))
                {
                    continue;
                }

                if (vacationDate.DayOfWeek == DayOfWeek.Saturday || vacationDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    continue;
                }

                // The day's MinWorkHours time of day is read as the duration, e.g. 07:30 → 7.5
                // hours. Without a schedule entry, today's midnight is used instead, which gives 0
                // hours.
                var minHolidayHours = schedulesDictionary.ContainsKey(vacationDate.Date) ? schedulesDictionary[vacationDate.Date].MinWorkHours : DateTime.Now.Date;
                var ts = new TimeSpan(minHolidayHours.Hour, minHolidayHours.Minute, minHolidayHours.Second);
                double durationHours = ts.TotalHours;
                // A vacation of less than one day counts half the scheduled hours, e.g. 8 → 4.
                if (vac.NumberDays < 1)
                {
                    durationHours = durationHours / 2;
                }

                // On the final vacation day, when the loop date carries a time, the duration
                // becomes the end time minus that time and replaces any halving. For example,
                // 09:00 to 13:00 gives 4 hours.
                if (vacationDate.Date == endVacationsDate.Date && vacationDate.Hour > 0)
                {
                    var tsend = new TimeSpan(vacationDate.Hour, vacationDate.Minute, vacationDate.Second);
                    ts = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - tsend;
                    durationHours = ts.TotalHours;
                }

                var exportDate = exportDateAsEnd ? exportAsEndDateTime : vacationDate;
                rows.Add(new Row
                {
                    MovementKind = "F",
                    EmployeeNumber = rhEmployeeNumber,
                    Date = exportDate,
                    Code = vacCode,
                    DurationHours = durationHours,
                    HoursKind = "Horas",
                    SubMealDisplay = "Sim",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        /// <summary>
        /// Uses the trimmed RH number when present, otherwise the internal Number. This one value
        /// is used to match rows when absences are grouped.
        /// </summary>
        private static string GetEmployeeExportNumber(EmployeeDto employeeDto)
        {
            var empNumber = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (empNumber.Length == 0)
            {
                empNumber = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
            }

            return empNumber;
        }

        /// <summary>
        /// Each row becomes "number,code,,,duration,,,N" with two decimals, e.g.
        /// "42,&lt;code&gt;,,,1.50,,,N", with no padding. The date and the display flags are not
        /// written. A row is skipped only when its movement kind, number and code are all empty.
        /// The writer is disposed before ToArray so that its output has been flushed into the
        /// stream.
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using var ms = new MemoryStream();
            using (var tw = ImportExportTxtEncoding.CreateWriter(ms))
            {
                foreach (var row in rows)
                {
                    if (string.IsNullOrEmpty(row.MovementKind) && string.IsNullOrEmpty(row.EmployeeNumber) && string.IsNullOrEmpty(row.Code))
                    {
                        continue;
                    }

                    var num = row.EmployeeNumber ?? string.Empty;
                    var code = row.Code ?? string.Empty;
                    var dur = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", row.DurationHours);
                    dur = dur.Replace(',', '.');
                    var line = num + "," + code + ",,," + dur + ",,,N";
                    tw.WriteLine(line);
                }
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Builds the name as "Sage" plus the timestamp to the minute plus ".txt". Extra-hours mode
        /// prefixes the localised label without spaces, and absences mode prefixes the absences
        /// label. Every other mode uses the bare name.
        /// </summary>
        public static string GetFileName(int mode, DateTime stamp)
        {
            string stampStr = stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture);
            string baseName = "Sage" + stampStr + ".txt";

            return mode switch
            {
                ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty) + baseName,
                ModeAbsences => Resx.Absences + baseName,
                _ => baseName
            };
        }
    }
}
