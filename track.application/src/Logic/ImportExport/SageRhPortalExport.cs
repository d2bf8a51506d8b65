/*
 * Turns the extra hours, absences and vacations of a chosen, ordered list of employees into flat
 * export rows, then into a fixed-width text file and a file name. BuildRows walks the employees in
 * the order given and, for each one, appends that employee's rows in a fixed order: extra hours,
 * then absences, then vacations, all into one shared list. The grouping of absences searches that
 * shared list, so rows already added affect later merges. Vacations are cut to the filter window
 * and expanded into one row per working day. BuildTxtUtf8 then serializes the finished list line
 * by line, with no reordering.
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
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Builds Sage RH portal export rows for extra hours, absences and vacations.
    /// </summary>
    public static class SageRhPortalExport
    {
        /// <summary>
        /// Selectors for the mode argument of BuildRows and GetFileName. ModeAll switches on all
        /// three categories; any value outside 0 to 3 switches on none, so BuildRows returns an
        /// empty list.
        /// </summary>
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;
        public const int ModeVacations = 3;

        /// <summary>
        /// One export line. It is filled only by the Append methods and read by BuildTxtUtf8, which
        /// writes just the number, date, code and duration.
        /// </summary>
        public sealed class Row
        {
            /// <summary>
            /// Set to "H" for extra hours and "F" for absences and vacations. Absence grouping
            /// matches only "F" rows.
            /// </summary>
            public string MovementKind { get; set; } = string.Empty;

            public string EmployeeNumber { get; set; } = string.Empty;

            public DateTime Date { get; set; }

            /// <summary>
            /// Extra hour type code, absence reason code or the configured vacations code. It is
            /// never null when built here, because null reason and vacation codes become empty
            /// strings.
            /// </summary>
            public string Code { get; set; } = string.Empty;

            public double DurationHours { get; set; }

            public string DurationDisplay
            {
                get
                {
                    // Invariant two-decimal text with a decimal comma, so 1.5 shows as "1,50"
                    // whatever the current culture is.
                    return DurationHours.ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ',');
                }
            }

            public string HoursKind { get; set; } = string.Empty;

            public string SubMealDisplay { get; set; } = string.Empty;

            public string SubShiftDisplay { get; set; } = string.Empty;

            public string ExcludeStatsDisplay { get; set; } = string.Empty;

            public string ExcludeProcessDisplay { get; set; } = string.Empty;
        }

        /// <summary>
        /// Builds ordered rows per employee.
        /// </summary>
        /// <param name="startDate">Inclusive range start.</param>
        /// <param name="endInclusive">Inclusive end for extra hours and absences.</param>
        /// <param name="filterEndDate">Vacation filter end (compared by calendar date).</param>
        /// <param name="exportDateAsEnd">When true, rows use <paramref name="exportAsEndDateTime"/> as their date.</param>
        /// <param name="groupAbsences">When true, absence rows with same employee, code and day are merged (duration summed).</param>
        /// <param name="exportAsEndDateTime">Manual “export as end” instant when enabled.</param>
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
            // Exactly one category is selected by its own mode, and ModeAll selects all three.
            var includeExtraHours = mode == ModeAll || mode == ModeExtraHours;
            var includeAbsences = mode == ModeAll || mode == ModeAbsences;
            var includeVacations = mode == ModeAll || mode == ModeVacations;

            // Prefers the enabled employee list and falls back to the full list only when that is
            // null. Ids missing from whichever list is used produce no rows.
            var empAggregates = logic.EmployeeDetails.EmployeeEnabledList
                ?? logic.EmployeeDetails.EmployeeList
                ?? Enumerable.Empty<EmployeeAggregateDto>();

            var rows = new List<Row>();
            // Vacations are compared by calendar day only. Extra hours and absences instead
            // receive endInclusive with its time of day intact.
            var vacationEndDay = filterEndDate.Date;

            foreach (var id in employeeIdsOrdered)
            {
                var employee = empAggregates.FirstOrDefault(e => e.IdEmployees == id);
                if (employee == null)
                    continue;

                var employeeDto = employee.Employee;
                // A single-id list, because the extra hours and absence queries take a collection
                // of employee ids.
                var idList = new List<Guid> { id };

                if (includeExtraHours)
                {
                    // Each category has its own try block. A failure is logged and swallowed, so
                    // the other categories and the remaining employees are still exported, while
                    // rows appended before the exception stay in the list.
                    try
                    {
                        AppendExtraHours(logic, rows, employeeDto, idList, startDate, endInclusive, exportDateAsEnd, exportAsEndDateTime);
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SageRhPortalExport extra hours", ex, nameof(BuildRows));
                    }
                }

                if (includeAbsences)
                {
                    try
                    {
                        AppendAbsences(logic, rows, employeeDto, idList, startDate, endInclusive, exportDateAsEnd, exportAsEndDateTime, groupAbsences);
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SageRhPortalExport absences", ex, nameof(BuildRows));
                    }
                }

                if (includeVacations)
                {
                    try
                    {
                        AppendVacations(logic, rows, employeeDto, startDate, vacationEndDay, exportDateAsEnd, exportAsEndDateTime);
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SageRhPortalExport vacations", ex, nameof(BuildRows));
                    }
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
            // The query returns this employee's extra hours with Date between startDate and
            // endInclusive, sorted ascending by date, so the rows keep chronological order.
            var list = logic.CrudService.GetByFilters<ExtraHourDto>(
                new[]
                {
                    CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idList),
                    CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endInclusive)
                },
                new[]
                {
                    CrudOrderBy.Ascending(nameof(ExtraHourDto.Date))
                });

            if (list == null || list.Count <= 0)
                return;

            // A threshold that is greater than zero is subtracted from every entry before export.
            // Entries at or below the threshold are dropped.
            var minToExport = logic.Core.GetMinExtraHoursToExport(employeeDto);

            foreach (var extraHour in list)
            {
                var quantity = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
                // Example: threshold 2 and quantity 3.5 give diff 1.5 and quantity "1.50", which
                // exports as 1.5 hours. A quantity of exactly 2 gives diff 0 and is skipped. With
                // no threshold, the raw quantity is used.
                if (minToExport > 0)
                {
                    if (minToExport > extraHour.Quantity)
                        continue;

                    var diff = extraHour.Quantity - minToExport;
                    if (!(diff > 0))
                        continue;

                    quantity = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", diff);
                }

                // When the manual end date is enabled, every row carries that same instant instead
                // of its own date.
                var dateRow = exportDateAsEnd ? exportAsEndDateTime : extraHour.Date;
                var duration = Conversions.GetDouble(quantity, 0d);

                rows.Add(new Row
                {
                    MovementKind = "H",
                    EmployeeNumber = GetEmployeeExportNumber(employeeDto),
                    Date = dateRow,
                    Code = logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours),
                    DurationHours = duration,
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
            // Fetches this employee's absences in the range, each with its reason code, its
            // EndDate and an Hours/Minutes duration.
            var list = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                idList,
                startDate,
                endInclusive,
                null,
                0,
                1,
                true);

            if (list == null)
                return;

            // Computed once per employee. Grouping also relies on it, to match rows by employee
            // number.
            var rhNumber = GetEmployeeExportNumber(employeeDto);

            foreach (var absence in list)
            {
                var endAbs = absence.EndDate;
                // An absence is dated by its end date, not its start date, unless the manual end
                // date overrides it.
                var dateAbs = exportDateAsEnd ? exportAsEndDateTime : endAbs;
                // Example: 7 hours and 30 minutes give 7.5 hours.
                var span = new TimeSpan(absence.Hours, absence.Minutes, 0);
                var durationFull = span.TotalHours;

                if (groupAbsences)
                {
                    // Looks for the latest "F" row with the same employee number, reason code and
                    // calendar day, and adds this duration to it. The merged row keeps the meal
                    // flag of the first absence. With exportDateAsEnd, every row shares one date,
                    // so all absences with the same code collapse into one row.
                    var mergeIndex = rows.FindLastIndex(r =>
                        string.Equals(r.MovementKind, "F", StringComparison.Ordinal)
                        && string.Equals(r.EmployeeNumber, rhNumber, StringComparison.Ordinal)
                        && string.Equals(r.Code, absence.ReasonCode ?? string.Empty, StringComparison.Ordinal)
                        && r.Date.Date == dateAbs.Date);

                    if (mergeIndex >= 0)
                    {
                        rows[mergeIndex].DurationHours += durationFull;
                        continue;
                    }
                }

                // Only whole hours count here: 8 hours or more gives "Não", while 7 hours 59
                // minutes still gives "Sim".
                var mealFlag = absence.Hours >= 8 ? 1 : 0;
                rows.Add(new Row
                {
                    MovementKind = "F",
                    EmployeeNumber = rhNumber,
                    Date = dateAbs,
                    Code = absence.ReasonCode ?? string.Empty,
                    DurationHours = durationFull,
                    HoursKind = "Horas",
                    SubMealDisplay = mealFlag == 0 ? "Sim" : "Não",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        private static void AppendVacations(
            ILogicContext logic,
            List<Row> rows,
            EmployeeDto employeeDto,
            DateTime filterStart,
            DateTime filterEndDay,
            bool exportDateAsEnd,
            DateTime exportAsEndDateTime)
        {
            // Loads this employee's vacations without narrowing them to the export window. The
            // window is applied case by case in the loop below.
            var list = logic.VacationRepository.GetVacationListDto(
                new List<Guid> { employeeDto.IdEmployees },
                null,
                null,
                1);

            if (list == null || list.Count == 0)
                return;

            var rhNumber = GetEmployeeExportNumber(employeeDto);
            // Every vacation row uses one code taken from the parameters, not a code per vacation.
            var vacCode = logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

            foreach (var vac in list)
            {
                var startVacationsDate = vac.StartDate;
                var endVacationsDate = vac.EndDate;

                // Case 1: the vacation starts inside the window. It is expanded from its own
                // start, and ExpandVacationDays stops at the earlier of the window end and the
                // vacation end.
                if (startVacationsDate.Date >= filterStart.Date && startVacationsDate.Date <= filterEndDay)
                {
                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, rhNumber, vac, startVacationsDate, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacCode);
                    continue;
                }

                // Case 2: the vacation started before the window and ends inside it. Example: a
                // vacation from the 10th to the 20th with a window from the 15th to the 31st moves
                // the cursor from the 10th to the 15th and expands the 15th to the 20th.
                if (endVacationsDate.Date >= filterStart.Date && endVacationsDate.Date <= filterEndDay)
                {
                    var startCursor = startVacationsDate;
                    // AddDays keeps the time of day of the vacation start. That later decides the
                    // partial-hours rule on the final day.
                    while (filterStart.Date > startCursor.Date)
                        startCursor = startCursor.AddDays(1);

                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, rhNumber, vac, startCursor, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacCode);
                    continue;
                }

                // Case 3: the window lies strictly inside the vacation, with both window ends
                // falling between the vacation's start and end days. Expansion runs from the
                // window start to the window end.
                if (filterStart.Date > startVacationsDate.Date && filterStart.Date < endVacationsDate.Date && filterEndDay < endVacationsDate.Date && filterEndDay > startVacationsDate.Date)
                {
                    var startCursor = startVacationsDate;
                    while (filterStart.Date > startCursor.Date)
                        startCursor = startCursor.AddDays(1);

                    ExpandVacationDays(logic, rows, employeeDto.IdEmployees, rhNumber, vac, startCursor, endVacationsDate, filterStart, filterEndDay, exportDateAsEnd, exportAsEndDateTime, vacCode);
                }
            }
        }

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
            // The schedule lookup spans one day before the vacation through the end of the day
            // after it, so every day in the loop can be looked up by its date.
            var dictionaryShedules = logic.Core.GetSchedulesDictionary(
                idEmployees,
                startVacationsDate.Date.AddDays(-1),
                AppConstants.GetEndDay(endVacationsDate.AddDays(1)),
                false,
                null, null, null, null, null, null, null, null, null, null, null, false, null, null);

            // The loop stops at the first day outside the window or past the vacation end. Callers
            // pass a start that is already at or after the window start, so it covers every day up
            // to the earlier end.
            for (var day = startVacationsDate; day.Date >= filterStart.Date && day.Date <= filterEndDay && day.Date <= endVacationsDate.Date; day = day.AddDays(1))
            {
                // Unless vacations without a schedule are allowed, days with no schedule entry, or
                // an entry where EmployeeHasSchedule is false, produce no row.
                if (!logic.Parameters.ParametersDto.VacationsWithoutSchedule)
                {
                    if (!dictionaryShedules.ContainsKey(day.Date) || !dictionaryShedules[day.Date].EmployeeHasSchedule)
                    {
                        continue;
                    }
                }

                if (logic.Core.VerifyHolidays(day, idEmployees))
                {
                    continue;
                }

                // Holidays and weekends never produce vacation rows, whatever the schedule says.
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                {
                    continue;
                }

                // The hours come from the time-of-day part of MinWorkHours, so 08:00:00 gives 8.
                // With no schedule entry, a midnight value is used, which gives 0 hours.
                var minWorkDt = dictionaryShedules.ContainsKey(day.Date) ? dictionaryShedules[day.Date].MinWorkHours : DateTime.Now.Date;
                var workSpan = new TimeSpan(minWorkDt.Hour, minWorkDt.Minute, minWorkDt.Second);
                var hours = workSpan.TotalHours;

                // A vacation shorter than one day exports half of the day's hours, so 8 becomes 4.
                if (vac.NumberDays < 1)
                {
                    hours = hours / 2;
                }

                // On the last day, when the cursor carries a start hour above zero, the duration
                // becomes end time minus start time and replaces the values above. Example: 09:00
                // to 13:00 gives 4. A start at 00:30 has Hour 0 and does not trigger this.
                if (day.Date == endVacationsDate.Date && day.Hour > 0)
                {
                    var dayTime = new TimeSpan(day.Hour, day.Minute, day.Second);
                    workSpan = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - dayTime;
                    hours = workSpan.TotalHours;
                }

                var dateRow = exportDateAsEnd ? exportAsEndDateTime : day;
                rows.Add(new Row
                {
                    MovementKind = "F",
                    EmployeeNumber = rhEmployeeNumber,
                    Date = dateRow,
                    Code = vacCode,
                    DurationHours = hours,
                    HoursKind = "Horas",
                    SubMealDisplay = "Sim",
                    SubShiftDisplay = "Sim",
                    ExcludeStatsDisplay = "Sim",
                    ExcludeProcessDisplay = "Sim"
                });
            }
        }

        /// <summary>
        /// A trimmed RH number takes priority. If it is null or only whitespace, the numeric
        /// employee number is used, formatted invariantly.
        /// </summary>
        private static string GetEmployeeExportNumber(EmployeeDto employeeDto)
        {
            var rh = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (rh.Length > 0)
                return rh;

            return employeeDto.Number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each line is laid out as: employee number (10), date as dd.MM.yyyy (10), code (10),
        /// quantity (14), and then a constant 14-character "1.00" field.
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using (var ms = new MemoryStream())
            using (var sw = ImportExportTxtEncoding.CreateWriter(ms, 4096, true))
            {
                foreach (var row in rows)
                {
                    // Rows that have no kind, no employee number and no code are skipped rather
                    // than written as blank fields.
                    if (string.IsNullOrEmpty(row.MovementKind) && string.IsNullOrEmpty(row.EmployeeNumber) && string.IsNullOrEmpty(row.Code))
                        continue;

                    var line = PadEmployeeNumber10(row.EmployeeNumber ?? string.Empty);
                    line += ToDdMmYyyyDot(row.Date);
                    var codeField = row.Code ?? string.Empty;
                    // The code is right-aligned in 10 characters. Longer codes are written in
                    // full, which shifts the columns after them.
                    while (codeField.Length < 10)
                        codeField = " " + codeField;

                    line += codeField;

                    // The duration is formatted with a decimal comma and passed through
                    // FormatQuantity. QuantityBuilder14 later turns commas back into dots.
                    var durationStr = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", row.DurationHours).Replace('.', ',');
                    durationStr = StringHelper.FormatQuantity(durationStr);
                    line += QuantityBuilder14(durationStr);

                    line += "          1.00";

                    sw.WriteLine(line);
                }

                // Disposing the writer flushes its buffer before the bytes are copied out, so the
                // last lines are not lost.
                sw.Dispose();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Default file name: Sage + yyyy_MM_dd_HH_mm.txt, prefixed for extra hours or absences only.
        /// </summary>
        public static string GetFileName(int mode, DateTime stamp)
        {
            // Example: a stamp at 14:05 gives a name ending in "_14_05.txt". ModeAll,
            // ModeVacations and any other value get no prefix.
            var baseName = "Sage" + stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
            switch (mode)
            {
                case ModeExtraHours:
                    // The extra hours resource text has its spaces removed before it is used as a
                    // prefix. The absences text is used unchanged.
                    return Resx.ExtraHrs.Replace(" ", string.Empty) + baseName;
                case ModeAbsences:
                    return Resx.Absences + baseName;
                default:
                    return baseName;
            }
        }

        private static string PadEmployeeNumber10(string number)
        {
            // Right-aligns the number in 10 characters. An empty number, or one longer than 10
            // characters, becomes ten spaces, so the number is dropped from the line.
            switch (number.Length)
            {
                case 1:
                    return "         " + number;
                case 2:
                    return "        " + number;
                case 3:
                    return "       " + number;
                case 4:
                    return "      " + number;
                case 5:
                    return "     " + number;
                case 6:
                    return "    " + number;
                case 7:
                    return "   " + number;
                case 8:
                    return "  " + number;
                case 9:
                    return " " + number;
                case 10:
                    return number;
                default:
                    return "          ";
            }
        }

        private static string ToDdMmYyyyDot(DateTime date)
        {
            // Day and month are zero-padded to two digits, so day 5 of month 3 becomes "05.03."
            // followed by the year.
            var day = date.Day.ToString(CultureInfo.InvariantCulture);
            if (day.Length == 1)
                day = "0" + day;

            var month = date.Month.ToString(CultureInfo.InvariantCulture);
            if (month.Length == 1)
                month = "0" + month;

            var year = date.Year.ToString(CultureInfo.InvariantCulture);
            return day + "." + month + "." + year;
        }

        private static string QuantityBuilder14(string quantity)
        {
            // Commas become dots, and the value is left-padded to 14 characters. Longer values are
            // not truncated.
            quantity = quantity.Replace(",", ".");
            while (quantity.Length < 14)
                quantity = " " + quantity;

            return quantity;
        }
    }
}
