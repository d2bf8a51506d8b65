/*
 * Turns extra-hour and absence records for a chosen list of employees and date range into export
 * rows, then renders those rows as a fixed-width text file. BuildRows walks the employee ids in
 * the given order and queries extra hours and absences one employee at a time. The output
 * therefore keeps employee order, and within an employee it puts extra hours, sorted by date,
 * before absences. BuildTxtUtf8 writes one line per row from the padded employee number, a
 * three-character code and two eight-digit dates, and GetFileName builds the name to save it
 * under.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Generates AIRC portal text file (fixed-width, TAB-separated columns, yyyyMMdd dates).
    /// </summary>
    public static class AircPortalExport
    {
        /// <summary>
        /// 0 = both
        /// </summary>
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;

        /// <summary>
        /// One export entry before formatting; MovementKind is "H" for extra hours and "F" for
        /// absences, and DurationDisplay holds hours with a comma as the decimal separator.
        /// </summary>
        public sealed class Row
        {
            public string MovementKind { get; init; } = string.Empty;
            public string EmployeeNumber { get; init; } = string.Empty;
            public string Code { get; init; } = string.Empty;
            public DateTime DateStart { get; init; }
            public DateTime DateEnd { get; init; }
            public string DurationDisplay { get; init; } = string.Empty;
            public string HoursKind { get; init; } = string.Empty;
        }

        public static List<Row> BuildRows(ILogicContext logic, IReadOnlyList<Guid> employeeIdsOrdered, DateTime startDate, DateTime endInclusive, int mode)
        {
            // Each flag is false only for the other single mode, so ModeAll and any value other
            // than 1 or 2 include both kinds.
            var includeExtra = mode != ModeAbsences;
            var includeAbs = mode != ModeExtraHours;
            // Employees are looked up in the enabled list, falling back to the full list when that
            // is null; an id found in neither list is skipped and gets no rows.
            var aggregates = logic.EmployeeDetails.EmployeeEnabledList
                ?? logic.EmployeeDetails.EmployeeList
                ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
            var types = logic.AuxiliarTables.TypeExtraHours ?? new List<TypeExtraHourDto>();
            var rows = new List<Row>();

            foreach (var id in employeeIdsOrdered)
            {
                var agg = aggregates.FirstOrDefault(e => e.IdEmployees == id);
                if (agg == null)
                    continue;
                var emp = agg.Employee;
                var singleton = new List<Guid> { id };

                if (includeExtra)
                {
                    // A failure while reading or converting extra hours is logged, and the
                    // employee's absences are still processed.
                    try
                    {
                        var extras = logic.CrudService.GetByFilters<ExtraHourDto>(
                            new[]
                            {
                                CrudFilter.In("IdEmployees", singleton),
                                CrudFilter.Between("Date", startDate, endInclusive)
                            },
                            new[] { CrudOrderBy.Ascending("Date") });

                        if (extras != null && extras.Count > 0)
                        {
                            // Each record is reduced by this per-employee minimum, and records at
                            // or below it produce no row. For example, a quantity of 3.5 with a
                            // minimum of 1 gives 2.5, written as "2.50" and exported as "2,50".
                            // With a minimum of 0 the raw quantity is kept, so 3.5 becomes "3,5".
                            var minDiscount = logic.Core.GetMinExtraHoursToExport(emp);
                            foreach (var extraHour in extras)
                            {
                                // The HR employee number is used when it has non-blank text;
                                // otherwise the numeric Number is used.
                                var num = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                                if (num.Length == 0)
                                    num = emp.Number.ToString(CultureInfo.InvariantCulture);
                                var qtyStr = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
                                if (minDiscount > 0)
                                {
                                    if (minDiscount > extraHour.Quantity)
                                        continue;
                                    var net = extraHour.Quantity - minDiscount;
                                    if (net <= 0)
                                        continue;
                                    qtyStr = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", net);
                                }
                                // An unknown extra-hour type leaves the code empty, which the text
                                // file writes as "000".
                                var tx = types.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);
                                var codeTx = tx?.Code ?? string.Empty;
                                rows.Add(new Row
                                {
                                    MovementKind = "H",
                                    EmployeeNumber = num,
                                    Code = codeTx,
                                    DateStart = extraHour.Date,
                                    DateEnd = extraHour.Date,
                                    DurationDisplay = qtyStr.Replace('.', ','),
                                    HoursKind = "Horas"
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("AircPortalExport extra hours", ex, "BuildRows");
                    }
                }

                if (includeAbs)
                {
                    try
                    {
                        var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                            singleton,
                            startDate,
                            endInclusive,
                            null,
                            0,
                            1,
                            true);
                        // A null result ends processing for this employee, which is its last step
                        // anyway.
                        if (absences == null)
                            continue;
                        foreach (var adr in absences)
                        {
                            var number = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                            if (number.Length == 0)
                                number = emp.Number.ToString(CultureInfo.InvariantCulture);
                            // Hours and minutes become decimal hours, so 2 h 30 min gives 2.5 and
                            // is exported as "2,5"; minutes of 60 or more carry into hours through
                            // TimeSpan.
                            var timeAbsence = new TimeSpan(adr.Hours, adr.Minutes, 0);
                            var hours = timeAbsence.TotalHours;
                            // The reason entity's code takes precedence over the flat ReasonCode
                            // field.
                            var reasonCode = adr.Reason?.Code ?? adr.ReasonCode ?? string.Empty;
                            rows.Add(new Row
                            {
                                MovementKind = "F",
                                EmployeeNumber = number,
                                Code = reasonCode,
                                DateStart = adr.StartDate,
                                DateEnd = adr.EndDate,
                                DurationDisplay = hours.ToString(CultureInfo.InvariantCulture).Replace('.', ','),
                                HoursKind = "Horas"
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("AircPortalExport absences", ex, "BuildRows");
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Skips rows whose kind, employee number and code are all empty. Every other row becomes a
        /// 25-character line: a six-digit employee number, a three-character code, the start date
        /// and the end date, with no separator between them.
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using var ms = new MemoryStream();
            using (var writer = ImportExportTxtEncoding.CreateWriter(ms, 2048, true))
            {
                foreach (var row in rows)
                {
                    if (string.IsNullOrEmpty(row.MovementKind) && string.IsNullOrEmpty(row.EmployeeNumber) && string.IsNullOrEmpty(row.Code))
                        continue;
                    var line = PadEmployeeNumber6(row.EmployeeNumber ?? string.Empty);
                    line += AbsencesHoursCode(row.Code ?? string.Empty);
                    line += ToYyyyMmDd(row.DateStart);
                    line += ToYyyyMmDd(row.DateEnd);
                    writer.WriteLine(line);
                }
            }
            // The writer's using block ends before ToArray, so its buffered lines are in the
            // stream by then.
            return ms.ToArray();
        }

        public static string GetFileName(DateTime stamp)
        {
            // The stamp is formatted to the minute with invariant culture, and the localized
            // Absences text is put in front of the AIRC name.
            var fileName = "AIRC" + stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
            return track.resources.Resources.Localization.Resx.Absences + fileName;
        }

        /// <summary>
        /// Left-pads with zeros to six characters, so "123" becomes "000123"; an empty number or
        /// one longer than six characters becomes "000000".
        /// </summary>
        private static string PadEmployeeNumber6(string number)
        {
            return number.Length switch
            {
                1 => "00000" + number,
                2 => "0000" + number,
                3 => "000" + number,
                4 => "00" + number,
                5 => "0" + number,
                6 => number,
                _ => "000000"
            };
        }

        /// <summary>
        /// Left-pads the code to three characters, so "7" becomes "007"; empty codes and codes
        /// longer than three characters become "000".
        /// </summary>
        private static string AbsencesHoursCode(string code)
        {
            return code.Length switch
            {
                1 => "00" + code,
                2 => "0" + code,
                3 => code,
                _ => "000"
            };
        }

        private static string ToYyyyMmDd(DateTime date)
        {
            return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
