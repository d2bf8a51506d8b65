/*
 * Turns employees' extra hours, absences and vacations within a date range into Sage payroll
 * movement rows, then into a fixed-width text file. BuildRows walks the given employee ids in
 * order and, depending on the mode, appends extra-hour, absence and per-day vacation rows for each
 * employee to one shared list, so the result is grouped by employee and then by category.
 * BuildTxtUtf8 turns that list into space-padded fixed columns. GetFileName names the file from
 * the mode and a timestamp. The display strings on each row are not written to the text file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Builds Sage payroll movement rows and the fixed-width TXT file.
    /// </summary>
    public static class SagePortalExport
    {
        /// <summary>
        /// Mode selectors for BuildRows and GetFileName; ModeAll enables all three categories, and
        /// any value outside 0 to 3 enables none, so BuildRows then returns an empty list.
        /// </summary>
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;
        public const int ModeVacations = 3;

        /// <summary>
        /// One payroll movement; the text file writes only EmployeeNumber, Date, Code and
        /// DurationHours, while MovementKind takes part only in the empty-row check there.
        /// </summary>
        public sealed class Row
        {
            /// <summary>
            /// "H" for extra hours and "F" for both absences and vacations; absence grouping
            /// matches rows on "F".
            /// </summary>
            public string MovementKind { get; set; } = string.Empty;
            /// <summary>
            /// Filled from GetEmployeeExportNumber and written right-aligned in ten columns.
            /// </summary>
            public string EmployeeNumber { get; set; } = string.Empty;
            public DateTime Date { get; set; }
            public string Code { get; set; } = string.Empty;
            /// <summary>Duration in hours; the TXT file uses a fixed positional layout (see BuildTxtUtf8).</summary>
            public double DurationHours { get; set; }
            /// <summary>
            /// Duration with two decimals and a comma separator, e.g. "7,45".
            /// </summary>
            public string DurationDisplay => DurationHours.ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ',');
            /// <summary>
            /// Display-only values, each "Horas", "Sim" or "Não"; only SubMealDisplay varies, and
            /// only for absences.
            /// </summary>
            public string HoursKind { get; set; } = string.Empty;
            public string SubMealDisplay { get; set; } = string.Empty;
            public string SubShiftDisplay { get; set; } = string.Empty;
            public string ExcludeStatsDisplay { get; set; } = string.Empty;
            public string ExcludeProcessDisplay { get; set; } = string.Empty;
        }

        /// <summary>
        /// Employee ids absent from the loaded employee list are skipped without error.
        /// endInclusive bounds the extra-hour and absence queries, while filterEndDate, cut to its
        /// day, bounds vacations; when exportDateAsEnd is true every row carries
        /// exportAsEndDateTime instead of its own date.
        /// </summary>
        public static List<Row> BuildRows(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIdsOrdered,
            DateTime startDate,
            DateTime endInclusive,
            DateTime filterEndDate,
            DateTime exportAsEndDateTime,
            int mode,
            bool exportDateAsEnd,
            bool groupAbsences)
        {
            var doAll = mode == ModeAll;
            var includeHours = mode == ModeExtraHours || doAll;
            var includeAbsences = mode == ModeAbsences || doAll;
            var includeVac = mode == ModeVacations || doAll;

            // The full list is used only when the enabled list is null, not when it is empty; if
            // both are null the loop finds no employees and returns no rows.
            var emps = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList
                ?? Enumerable.Empty<EmployeeAggregateDto>();

            var rows = new List<Row>();
            var filterEndDay = filterEndDate.Date;

            foreach (var empId in employeeIdsOrdered)
            {
                // Linear search per id, so output order follows employeeIdsOrdered rather than the
                // employee list.
                var empAgg = emps.FirstOrDefault(e => e.IdEmployees == empId);
                if (empAgg == null)
                    continue;
                var empDto = empAgg.Employee;
                var idList = new List<Guid> { empId };

                if (includeHours)
                {
                    // Each category is isolated: an exception is logged and processing moves on to
                    // the next category and employee, and rows the failing method had already
                    // appended stay in the list.
                    try
                    {
                        AppendExtraHours(logic, rows, empDto, idList, startDate, endInclusive, exportDateAsEnd, exportAsEndDateTime);
                    }
                    catch (Exception ex) { logic.LogExceptions("SagePortalExport extra hours", ex, "BuildRows"); }
                }

                if (includeAbsences)
                {
                    try
                    {
                        AppendAbsences(logic, rows, empDto, idList, startDate, endInclusive, exportDateAsEnd, exportAsEndDateTime, groupAbsences);
                    }
                    catch (Exception ex) { logic.LogExceptions("SagePortalExport absences", ex, "BuildRows"); }
                }

                if (includeVac)
                {
                    try
                    {
                        AppendVacations(logic, rows, empDto, startDate, filterEndDay, exportDateAsEnd, exportAsEndDateTime);
                    }
                    catch (Exception ex) { logic.LogExceptions("SagePortalExport vacations", ex, "BuildRows"); }
                }
            }

            return rows;
        }

        private static void AppendExtraHours(
            ILogicContext logic,
            List<Row> rows,
            EmployeeDto employeeDto,
            List<Guid> idList,
            DateTime startDate,
            DateTime endInclusive,
            bool exportDateAsEnd,
            DateTime exportAsEndDateTime)
        {
            // Queries only this employee's entries dated within the bounds, ascending by date, so
            // the rows come out in chronological order.
            var extraHours = logic.CrudService.GetByFilters<ExtraHourDto>(
                new[]
                {
                    CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idList),
                    CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endInclusive)
                },
                CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)));

            if (extraHours == null || extraHours.Count == 0) return;

            // A positive minimum is deducted from every entry: with a minimum of 1 and Quantity
            // 3.5 the row carries 2.50 hours, and entries at or below the minimum are dropped; a
            // minimum of zero or less exports the quantity unchanged.
            var minExtra = logic.Core.GetMinExtraHoursToExport(employeeDto);
            foreach (var data in extraHours)
            {
                var durForTime = data.Quantity.ToString(CultureInfo.InvariantCulture);
                if (minExtra > 0)
                {
                    if (minExtra > data.Quantity) continue;
                    var q = data.Quantity - minExtra;
                    if (q <= 0) continue;
                    durForTime = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", q);
                }

                var dateOut = exportDateAsEnd ? exportAsEndDateTime : data.Date;
                // The quantity passes through a string, rounded to two decimals when the minimum
                // applied, and is parsed back with 0 as the fallback argument.
                var durForRow = Conversions.GetDouble(durForTime, 0d);

                rows.Add(new Row
                {
                    MovementKind = "H",
                    EmployeeNumber = GetEmployeeExportNumber(employeeDto),
                    Date = dateOut,
                    Code = logic.Core.GetCodeFromTypeExtraHours(data.IdTypeExtraHours),
                    DurationHours = durForRow,
                    HoursKind = "Horas",
                    SubMealDisplay = "Sim",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        private static void AppendAbsences(
            ILogicContext logic,
            List<Row> rows,
            EmployeeDto employeeDto,
            List<Guid> idList,
            DateTime startDate,
            DateTime endInclusive,
            bool exportDateAsEnd,
            DateTime exportAsEndDateTime,
            bool groupAbsences)
        {
            var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                idList, startDate, endInclusive,
                null, 0, 1, true);

            // A null result ends the method; an empty list simply adds nothing.
            if (absences == null) return;

            var empNumber = GetEmployeeExportNumber(employeeDto);

            foreach (var absence in absences)
            {
                var dateAbs = exportDateAsEnd ? exportAsEndDateTime : absence.EndDate;
                // Hours and minutes become decimal hours, e.g. 2 h 30 min gives 2.5.
                var ts = new TimeSpan(absence.Hours, absence.Minutes, 0);
                var duration = ts.TotalHours;

                if (groupAbsences)
                {
                    // Merges into the latest "F" row with the same employee number, reason code
                    // and calendar day; only DurationHours grows, so the merged row keeps the
                    // first absence's time and SubMealDisplay, e.g. two 2 h absences give one 4 h
                    // row. The search covers the whole shared list. With exportDateAsEnd every row
                    // shares one date, so all absences with the same code collapse into one row.
                    var existingIndex = rows.FindLastIndex(r =>
                        r.MovementKind == "F"
                        && r.EmployeeNumber == empNumber
                        && string.Equals(r.Code, absence.ReasonCode ?? string.Empty, StringComparison.Ordinal)
                        && r.Date.Date == dateAbs.Date);

                    if (existingIndex >= 0)
                    {
                        rows[existingIndex].DurationHours += duration;
                        continue;
                    }
                }

                // This flag drives SubMealDisplay: absences of eight or more whole hours get
                // "Não", shorter ones "Sim"; Minutes are ignored, so 7 h 59 min counts as short.
                var subShift = absence.Hours >= 8 ? 1 : 0;

                rows.Add(new Row
                {
                    MovementKind = "F",
                    EmployeeNumber = empNumber,
                    Date = dateAbs,
                    Code = absence.ReasonCode ?? string.Empty,
                    DurationHours = duration,
                    HoursKind = "Horas",
                    SubMealDisplay = subShift == 0 ? "Sim" : "Não",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        /// <summary>
        /// All of the employee's vacations are fetched without a date filter and each is clipped to
        /// the window from filterStart to filterEndDay before being expanded into daily rows.
        /// </summary>
        private static void AppendVacations(
            ILogicContext logic,
            List<Row> rows,
            EmployeeDto employeeDto,
            DateTime filterStart,
            DateTime filterEndDay,
            bool exportDateAsEnd,
            DateTime exportAsEndDateTime)
        {
            var vacations = logic.VacationRepository.GetVacationListDto(
                new List<Guid> { employeeDto.IdEmployees }, null, null, 1);

            if (vacations == null || vacations.Count == 0) return;

            var empNumber = GetEmployeeExportNumber(employeeDto);
            var vacCode = logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

            foreach (var vac in vacations)
            {
                var startVacationsDate = vac.StartDate;
                var endVacationsDate = vac.EndDate;
                // Three overlap cases, checked on calendar days: the vacation starts inside the
                // window; it starts earlier but ends inside; or it starts before the window and
                // ends after it. Vacations wholly outside the window produce nothing.
                if (startVacationsDate.Date >= filterStart.Date && startVacationsDate.Date <= filterEndDay)
                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, empNumber, vac,
                        startVacationsDate, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacCode);
                else if (endVacationsDate.Date >= filterStart.Date && endVacationsDate.Date <= filterEndDay)
                {
                    // Moves the start forward one day at a time to filterStart's day while keeping
                    // the vacation's time of day, because ExpandVacationDays stops at once when
                    // its first date is before filterStart; e.g. a vacation from the 1st to the
                    // 20th with a window starting on the 5th is expanded from the 5th.
                    var sd = startVacationsDate;
                    while (filterStart.Date > sd.Date)
                        sd = sd.AddDays(1);
                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, empNumber, vac, sd, endVacationsDate,
                        filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacCode);
                }
                else if (filterStart.Date > startVacationsDate.Date
                         && filterStart.Date < endVacationsDate.Date
                         && filterEndDay < endVacationsDate.Date
                         && filterEndDay > startVacationsDate.Date)
                {
                    // Same clipping for a vacation that spans the whole window; the day loop then
                    // stops at filterEndDay.
                    var sd = startVacationsDate;
                    while (filterStart.Date > sd.Date)
                        sd = sd.AddDays(1);
                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, empNumber, vac, sd, endVacationsDate,
                        filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacCode);
                }
            }
        }

        /// <summary>
        /// Emits one row per counted day, from startVacationsDate until the window end or the
        /// vacation's last day, whichever comes first, skipping days as below.
        /// </summary>
        private static void ExpandVacationDays(
            ILogicContext logic,
            List<Row> rows,
            Guid idEmployees,
            string rhEmployeeNumber,
            VacationDto vac,
            DateTime startVacationsDate,
            DateTime endVacationsDate,
            DateTime filterStart,
            DateTime filterEndDay,
            bool exportDateAsEnd,
            DateTime exportAsEndDateTime,
            string vacCode)
        {
            // Schedules are loaded with a margin of one day on each side and looked up by calendar
            // date.
            var schedules = logic.Core.GetSchedulesDictionary(
                idEmployees, startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1)), false);

            var atDate = startVacationsDate;
            while (atDate.Date >= filterStart.Date && atDate.Date <= filterEndDay && atDate.Date <= endVacationsDate.Date)
            {
                // Unless vacations may be exported without a schedule, days with no schedule
                // entry, or whose entry says the employee has no schedule, are skipped.
                if (!logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                {
                    if (!schedules.ContainsKey(atDate.Date) || !schedules[atDate.Date].EmployeeHasSchedule)
                    {
                        atDate = atDate.AddDays(1);
                        continue;
                    }
                }

                // Holidays and weekends never produce a row, whatever the schedule says.
                if (logic.Core.VerifyHolidays(atDate, idEmployees))
                {
                    atDate = atDate.AddDays(1);
                    continue;
                }

                if (atDate.DayOfWeek == DayOfWeek.Saturday || atDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    atDate = atDate.AddDays(1);
                    continue;
                }

                // The day's hours come from the time-of-day part of MinWorkHours, e.g. 08:00 gives
                // 8; with no schedule entry today's midnight is used, which gives 0 hours.
                DateTime minWorkHours;
                if (schedules.ContainsKey(atDate.Date))
                    minWorkHours = schedules[atDate.Date].MinWorkHours;
                else
                    minWorkHours = DateTime.Now.Date;

                var ts = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
                var duration = ts.TotalHours;

                // A vacation with NumberDays below 1 counts as half a day, e.g. 8 hours become 4.
                if (vac.NumberDays < 1)
                    duration /= 2;

                // atDate keeps the start's time of day, so on the vacation's last day, when that
                // hour is after midnight, the duration becomes end time minus that time, e.g.
                // 09:00 to 13:00 gives 4 hours; this replaces any halving.
                if (atDate.Date == endVacationsDate.Date && atDate.Hour > 0)
                {
                    var tsDate = new TimeSpan(atDate.Hour, atDate.Minute, atDate.Second);
                    ts = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second);
                    ts -= tsDate;
                    duration = ts.TotalHours;
                }

                var dateOut = exportDateAsEnd ? exportAsEndDateTime : atDate;

                rows.Add(new Row
                {
                    MovementKind = "F",
                    EmployeeNumber = rhEmployeeNumber,
                    Date = dateOut,
                    Code = vacCode,
                    DurationHours = duration,
                    HoursKind = "Horas",
                    SubMealDisplay = "Sim",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });

                // The loop ends only because every path, including each skip branch, advances
                // atDate by one day.
                atDate = atDate.AddDays(1);
            }
        }

        /// <summary>
        /// Prefers the trimmed RhEmployeeNumber; a null or blank value falls back to Number in
        /// invariant form.
        /// </summary>
        private static string GetEmployeeExportNumber(EmployeeDto employeeDto)
        {
            var trimmed = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (trimmed.Length > 0) return trimmed;
            return employeeDto.Number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each line is the employee number in 10 columns, the date in 10, the code in 10, the
        /// fixed 8-character "    1.00" column and the quantity in 14. A row is skipped only when
        /// kind, number and code are all empty.
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using (var ms = new MemoryStream())
            {
                using (var sw = ImportExportTxtEncoding.CreateWriter(ms, 4096, true))
                {
                    foreach (var row in rows)
                    {
                        if (string.IsNullOrEmpty(row.MovementKind) &&
                            string.IsNullOrEmpty(row.EmployeeNumber) &&
                            string.IsNullOrEmpty(row.Code))
                            continue;

                        var employeeNumber = PadEmployeeNumber10(row.EmployeeNumber ?? string.Empty);
                        var date = ToDdMmYyyyDot(row.Date);

                        var code = row.Code ?? string.Empty;
                        // Codes shorter than ten characters are right-aligned with leading spaces;
                        // longer codes are kept whole and push later columns to the right.
                        while (code.Length < 10)
                            code = " " + code;

                        const string baseHourColumn = "    1.00";

                        // Formatted with two decimals, the dot swapped for a comma, passed through
                        // StringHelper.FormatQuantity, then QuantityBuilder14 swaps the comma back
                        // to a dot before padding.
                        var quantity = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", row.DurationHours);
                        quantity = quantity.Replace('.', ',');
                        quantity = StringHelper.FormatQuantity(quantity);
                        var quantity14 = QuantityBuilder14(quantity);

                        var iso = employeeNumber + date + code + baseHourColumn + quantity14;
                        sw.WriteLine(iso);
                    }
                }

                // ToArray runs after the writer's using block has disposed it, so buffered lines
                // have already been written to the memory stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The name is "Sage", the stamp in yyyy_MM_dd_HH_mm form and ".txt". Mode 1 prefixes the
        /// localized extra-hours text with its spaces removed, mode 2 the localized absences text
        /// as is, and every other mode, ModeAll and ModeVacations included, gets no prefix.
        /// </summary>
        public static string GetFileName(int mode, DateTime stamp)
        {
            var stampStr = stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture);
            var baseName = "Sage" + stampStr + ".txt";
            var pref = mode == ModeExtraHours
                ? (track.resources.Resources.Localization.Resx.ExtraHrs.Replace(" ", string.Empty) + baseName)
                : mode == ModeAbsences
                    ? (track.resources.Resources.Localization.Resx.Absences + baseName)
                    : baseName;
            return pref;
        }

        /// <summary>
        /// Right-aligns to ten characters, e.g. "123" becomes seven spaces followed by "123"; an
        /// empty number or one longer than ten yields ten spaces, keeping the column width but
        /// dropping the number.
        /// </summary>
        private static string PadEmployeeNumber10(string number)
        {
            switch (number.Length)
            {
                case 1: return "         " + number;
                case 2: return "        " + number;
                case 3: return "       " + number;
                case 4: return "      " + number;
                case 5: return "     " + number;
                case 6: return "    " + number;
                case 7: return "   " + number;
                case 8: return "  " + number;
                case 9: return " " + number;
                case 10: return number;
                default: return "          ";
            }
        }

        /// <summary>
        /// Day and month are zero-padded to two digits and the year is not padded, e.g. day 5 of
        /// month 3 gives "05.03." followed by the year.
        /// </summary>
        private static string ToDdMmYyyyDot(DateTime date)
        {
            var Day = date.Day.ToString(CultureInfo.InvariantCulture);
            if (Day.Length == 1) Day = "0" + Day;
            var Month = date.Month.ToString(CultureInfo.InvariantCulture);
            if (Month.Length == 1) Month = "0" + Month;
            var Year = date.Year.ToString(CultureInfo.InvariantCulture);
            return Day + "." + Month + "." + Year;
        }

        /// <summary>
        /// Left-pads with spaces to fourteen characters; longer values are kept whole.
        /// </summary>
        private static string QuantityBuilder14(string quantity)
        {
            quantity = quantity.Replace(",", ".");
            while (quantity.Length < 14)
                quantity = " " + quantity;
            return quantity;
        }
    }
}
