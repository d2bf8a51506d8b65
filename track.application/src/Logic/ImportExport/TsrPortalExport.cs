/*
 * Collects extra-hour and absence entries for a chosen list of employees over a date range, writes
 * them as padded text lines, and names the output file. BuildRows looks up each employee, queries
 * extra hours and/or absences according to the mode, converts quantities to durations and appends
 * rows in the order of the given ids. BuildTxtUtf8 turns those rows into one line each, and
 * GetFileName builds a name from the mode and a timestamp. Extra-hour durations use a dot decimal
 * and absence durations a comma; the writer strips both.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Generates TSR Portal fixed-width TXT for extra hours and absences.
    /// Modes: 0 = All, 1 = ExtraHours, 2 = Absences.
    /// </summary>
    public static class TsrPortalExport
    {
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;

        public sealed class Row
        {
            public DateTime Date { get; init; }
            public string Numero { get; init; } = string.Empty;
            public string Funcionario { get; init; } = string.Empty;
            public string Codigo { get; init; } = string.Empty;
            public string Duracao { get; init; } = string.Empty;
        }

        public static List<Row> BuildRows(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIdsOrdered,
            DateTime startDate,
            DateTime endInclusive,
            int mode)
        {
            // A mode other than 0, 1 or 2 leaves both flags false, so no rows are produced
            // although each employee is still looked up.
            bool includeEx = mode == ModeAll || mode == ModeExtraHours;
            bool includeAb = mode == ModeAll || mode == ModeAbsences;

            // The full list is used only when the enabled list is null, not when it is empty.
            var employeesAll = logic.EmployeeDetails.EmployeeEnabledList
                ?? logic.EmployeeDetails.EmployeeList
                ?? Enumerable.Empty<EmployeeAggregateDto>();

            var rows = new List<Row>();

            // Rows follow the order of employeeIdsOrdered; ids not found are skipped, and a
            // repeated id yields its rows twice.
            foreach (var id in employeeIdsOrdered)
            {
                var agg = employeesAll.FirstOrDefault(e => e.IdEmployees == id);
                if (agg == null) continue;

                var emp = agg.Employee;
                var ids = new List<Guid> { id };

                if (includeEx)
                {
                    // A failure here is logged and the absence step still runs for the same
                    // employee.
                    try
                    {
                        var hours = logic.CrudService.GetByFilters<ExtraHourDto>(
                            new[]
                            {
                                CrudFilter.In(nameof(ExtraHourDto.IdEmployees), ids),
                                CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endInclusive),
                            },
                            new[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) });
                        if (hours != null && hours.Count > 0)
                        {
                            // The minimum is subtracted from every entry; for example min 2 and
                            // quantity 3.5 give remaining 1.5, while a quantity of 2 or less is
                            // dropped.
                            int min = logic.Core.GetMinExtraHoursToExport(emp);
                            foreach (var ex in hours)
                            {
                                // With no minimum, the quantity is used as is.
                                string qtyRaw = ex.Quantity.ToString(CultureInfo.InvariantCulture);
                                if (min > 0)
                                {
                                    if (min > ex.Quantity) { continue; }
                                    decimal remaining = ex.Quantity - min;
                                    if (remaining <= 0) { continue; }
                                    qtyRaw = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", remaining);
                                }

                                // A blank or whitespace-only RH number falls back to the
                                // employee's Number.
                                string num = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                                if (num.Length == 0) num = emp.Number.ToString(CultureInfo.InvariantCulture);

                                // Rounds to one decimal away from zero, so 1.25 becomes 1.3, and
                                // an entry such as 0.04 that rounds to 0 is dropped.
                                double qNum = Math.Round(Convert.ToDouble(qtyRaw, CultureInfo.InvariantCulture), 1, MidpointRounding.AwayFromZero);
                                if (qNum <= 0) { continue; }

                                rows.Add(new Row
                                {
                                    Numero = num,
                                    Funcionario = emp.Name ?? string.Empty,
                                    Date = ex.Date,
                                    Codigo = logic.Core.GetCodeFromTypeExtraHours(ex.IdTypeExtraHours),
                                    Duracao = qNum.ToString("0.0", CultureInfo.InvariantCulture),
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("TsrPortalExport extra hours", ex, "BuildRows");
                    }
                }

                if (includeAb)
                {
                    try
                    {
                        var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                            ids, startDate, endInclusive, null, 0, 1, true);
                        // This is the last step for the employee, so continue just moves on to the
                        // next id.
                        if (absences == null) { continue; }

                        foreach (var ab in absences)
                        {
                            // Minutes above 59 carry into the hours of the TimeSpan.
                            var ts = new TimeSpan(ab.Hours, ab.Minutes, 0);
                            if (ts.TotalMinutes <= 0) { continue; }

                            string num = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                            if (num.Length == 0) num = emp.Number.ToString(CultureInfo.InvariantCulture);

                            string dur;
                            // Leftover minutes of 1 to 30 round to a half hour and 31 to 59 round
                            // up to the next hour; TotalHours is truncated by the cast, so 2h15
                            // gives "2,5", 2h45 gives "3,0" and 3h00 gives "3,0".
                            if (ts.Minutes != 0)
                            {
                                dur = ts.Minutes > 30
                                    ? ((int)ts.TotalHours + 1) + ",0"
                                    : (int)ts.TotalHours + ",5";
                            }
                            else
                            {
                                dur = (int)ts.TotalHours + ",0";
                            }

                            rows.Add(new Row
                            {
                                Numero = num,
                                Funcionario = emp.Name ?? string.Empty,
                                Date = ab.StartDate,
                                Codigo = ab.ReasonCode ?? string.Empty,
                                Duracao = dur,
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("TsrPortalExport absences", ex, "BuildRows");
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Each row becomes yyyyMMdd, the number zero-padded to at least 5 characters, the code to
        /// at least 3, a literal H, and the duration to at least 9; longer values are not cut, so
        /// line lengths can differ. For example Numero "42", Codigo "7", Duracao "1.5" give
        /// "00042", "007", "H", "000000015".
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using var ms = new MemoryStream();
            // The writer is disposed in its own block so any buffered text reaches the stream
            // before ToArray reads it.
            using (var sw = ImportExportTxtEncoding.CreateWriter(ms, 2048, true))
            {
                foreach (var row in rows)
                {
                    string line = row.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

                    string num = row.Numero ?? string.Empty;
                    while (num.Length < 5) num = "0" + num;
                    line += num;

                    string code = row.Codigo ?? string.Empty;
                    while (code.Length < 3) code = "0" + code;
                    line += code;

                    line += "H";

                    // Removing either separator turns "1.5" and "1,5" into "15", the duration in
                    // tenths of an hour.
                    string dur = (row.Duracao ?? string.Empty).Replace(",", string.Empty).Replace(".", string.Empty);
                    while (dur.Length < 9) dur = "0" + dur;
                    line += dur;

                    sw.WriteLine(line);
                }
            }

            return ms.ToArray();
        }

        public static string GetFileName(int mode, DateTime stamp)
        {
            string prefix = "TSR_";
            string suffix = stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
            // The extra-hours label loses its spaces and the absences label is used as is; mode
            // All and any other value add no label, so the name starts with "TSR_".
            string kind = mode switch
            {
                ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty),
                ModeAbsences => Resx.Absences,
                _ => string.Empty,
            };

            return kind + prefix + suffix;
        }
    }
}
