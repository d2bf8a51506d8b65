/*
 * Builds the rows of a semicolon-separated payroll text export from extra hours, absences and
 * vacations, then serialises them and names the file. BuildRows walks the requested employees in
 * the given order and, for each one, appends extra-hour rows, then absence rows, then vacation
 * rows, each from its own data source. Each row holds the employee number, the event date, a code
 * and a comma-decimal duration string. BuildTxtUtf8 then pads and joins those fields into one line
 * per row. GetFileName prefixes the timestamped name according to the same mode constants.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport
{
    public static class SageForAccountantsPortalExport
    {
        /// <summary>
        /// Mode values passed to BuildRows and GetFileName. ModeAll turns on all three sources, and
        /// each other constant turns on one. Any other integer turns on none, so BuildRows returns
        /// an empty list.
        /// </summary>
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;
        public const int ModeVacations = 3;

        /// <summary>
        /// One output line before formatting. DurationDisplay uses a comma as the decimal
        /// separator, and BuildTxtUtf8 turns it into a dot only after padding.
        /// </summary>
        public sealed class Row
        {
            public string EmployeeNumber { get; init; } = string.Empty;
            public string EmployeeName { get; init; } = string.Empty;
            public DateTime EventDate { get; init; }
            public string Code { get; init; } = string.Empty;
            public string DurationDisplay { get; init; } = string.Empty;
        }

        /// <summary>
        /// Returns rows grouped per employee in the order of employeeIdsOrdered, with the sources
        /// in the order extra hours, absences, vacations. Each source has its own try/catch that
        /// logs and moves on, so a failure in one source drops only that source's rows for that
        /// employee.
        /// </summary>
        public static List<Row> BuildRows(ILogicContext logic, IReadOnlyList<Guid> employeeIdsOrdered, DateTime startDate, DateTime endInclusive, int mode)
        {
            bool modeAll = mode == ModeAll;
            bool doExtraHours = modeAll || mode == ModeExtraHours;
            bool doAbsences = modeAll || mode == ModeAbsences;
            bool doVacations = modeAll || mode == ModeVacations;

            // The enabled list is used whenever it is non-null, even when it is empty. The full
            // list is consulted only when the enabled list is null.
            var employees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? System.Linq.Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
            var rows = new List<Row>();

            foreach (var id in employeeIdsOrdered)
            {
                var emp = System.Linq.Enumerable.FirstOrDefault(employees, e => e.IdEmployees == id);
                // Ids that do not match any employee in the list are skipped without a row or a
                // log entry.
                if (emp == null)
                {
                    continue;
                }

                var employeeDto = emp.Employee;
                // The repository and CRUD filters take a list, so the single id is wrapped to
                // restrict every query to this employee.
                var idList = new List<Guid> { id };

                if (doExtraHours)
                {
                    try
                    {
                        // The query already orders by date ascending. The in-memory OrderBy also
                        // keeps the rows sorted by date whatever order the service returns them
                        // in.
                        var extraHours = logic.CrudService.GetByFilters<ExtraHourDto>(
                            new[]
                            {
                                CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idList),
                                CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endInclusive)
                            },
                            new[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) })
                            ?.OrderBy(x => x.Date)
                            .ToList();

                        if (extraHours != null && extraHours.Count > 0)
                        {
                            // A positive minimum turns each extra-hour quantity into the excess
                            // over that minimum, and quantities at or below the minimum produce no
                            // row. For example, with a minimum of 8, a quantity of 9.25 becomes
                            // 1.25, while 8 or 7.5 is skipped. A minimum of 0 or less exports the
                            // raw quantity.
                            int minHoursExport = logic.Core.GetMinExtraHoursToExport(employeeDto);
                            foreach (var extra in extraHours)
                            {
                                var qty = extra.Quantity.ToString(CultureInfo.InvariantCulture);
                                if (minHoursExport > 0)
                                {
                                    try
                                    {
                                        if (minHoursExport > extra.Quantity)
                                        {
                                            continue;
                                        }

                                        decimal diff = extra.Quantity - minHoursExport;
                                        if (diff > 0)
                                        {
                                            qty = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", diff);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        logic.LogExceptions(string.Empty, ex, "SageForAccountantsPortalExport");
                                    }
                                }

                                // The export number is the trimmed RH employee number, falling
                                // back to the internal Number when the RH value is blank or null.
                                var empNum = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                                if (empNum.Length == 0)
                                {
                                    empNum = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                                }

                                // The quantity string is converted back to a double and rounded to
                                // one decimal away from zero, so 1.25 becomes 1.3 and is shown as
                                // "1,3". Non-positive results are dropped.
                                double durationHours = Math.Round(Conversions.GetDouble(qty, 0), 1, MidpointRounding.AwayFromZero);
                                if (durationHours <= 0)
                                {
                                    continue;
                                }

                                rows.Add(new Row
                                {
                                    EmployeeNumber = empNum,
                                    EmployeeName = employeeDto.Name ?? string.Empty,
                                    EventDate = extra.Date,
                                    Code = logic.Core.GetCodeFromTypeExtraHours(extra.IdTypeExtraHours) ?? string.Empty,
                                    DurationDisplay = durationHours.ToString("0.0", CultureInfo.InvariantCulture).Replace('.', ',')
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SageForAccountantsPortalExport extra hours", ex, "BuildRows");
                    }
                }

                if (doAbsences)
                {
                    try
                    {
                        var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(idList, startDate, endInclusive, null, 0, 1, true);
                        if (absences == null)
                        {
                            continue;
                        }

                        foreach (var abs in absences)
                        {
                            // Absence length is built from whole hours and minutes. Zero or
                            // negative durations produce no row.
                            var ts = new TimeSpan(abs.Hours, abs.Minutes, 0);
                            if (ts.TotalMinutes <= 0)
                            {
                                continue;
                            }

                            var empNum = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                            if (empNum.Length == 0)
                            {
                                empNum = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                            }

                            // Durations are snapped to half-hour steps. Whole hours stay as they
                            // are (3h00 → "3,0"). One to thirty extra minutes become a half hour
                            // (2h15 → "2,5"). More than thirty minutes round up to the next hour
                            // (2h40 → "3,0").
                            string durationStr;
                            if (ts.Minutes != 0)
                            {
                                durationStr = ts.Minutes > 30 ? ((int)ts.TotalHours + 1).ToString() + ",0" : ((int)ts.TotalHours).ToString() + ",5";
                            }
                            else
                            {
                                durationStr = ((int)ts.TotalHours).ToString() + ",0";
                            }

                            rows.Add(new Row
                            {
                                EmployeeNumber = empNum,
                                EmployeeName = employeeDto.Name ?? string.Empty,
                                EventDate = abs.StartDate,
                                Code = abs.ReasonCode ?? string.Empty,
                                DurationDisplay = durationStr
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SageForAccountantsPortalExport absences", ex, "BuildRows");
                    }
                }

                if (doVacations)
                {
                    try
                    {
                        // Vacations are fetched without a date range. Only those whose start date
                        // falls within startDate..endInclusive (compared by calendar day) are kept
                        // below.
                        var vacationsDto = logic.VacationRepository.GetVacationListDto(idList, null, null, 1);
                        if (vacationsDto == null || vacationsDto.Count == 0)
                        {
                            continue;
                        }

                        // Every vacation row uses the single configured vacations code, or an
                        // empty code when none is set.
                        string vacationsCode = logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

                        foreach (var vdto in vacationsDto)
                        {
                            var start = vdto.StartDate;
                            if (start.Date < startDate.Date || start.Date > endInclusive.Date)
                            {
                                continue;
                            }

                            var empNum = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                            if (empNum.Length == 0)
                            {
                                empNum = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                            }

                            // Each kept vacation record yields exactly one row with a fixed "8,0"
                            // duration, whatever the number of days it spans.
                            const string vacationDayHours = "8,0";
                            rows.Add(new Row
                            {
                                EmployeeNumber = empNum,
                                EmployeeName = employeeDto.Name ?? string.Empty,
                                EventDate = start,
                                Code = vacationsCode,
                                DurationDisplay = vacationDayHours
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        logic.LogExceptions("SageForAccountantsPortalExport vacations", ex, "BuildRows");
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Each row becomes "number;ddMMyyyy;code;duration". For example, employee "42" with
        /// duration "1,3" gives "00042;&lt;date&gt;;&lt;code&gt;;0001.3". The writer is disposed
        /// before ToArray so that everything written has been flushed into the stream.
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using var ms = new MemoryStream();
            using (var tw = ImportExportTxtEncoding.CreateWriter(ms))
            {
                foreach (var row in rows)
                {
                    string num = row.EmployeeNumber ?? string.Empty;
                    // Left-pads with zeros to at least five characters. Longer numbers are written
                    // unchanged, not truncated.
                    while (num.Length < 5)
                    {
                        num = "0" + num;
                    }

                    string line = num + ";";
                    line += row.EventDate.ToString("ddMMyyyy", CultureInfo.InvariantCulture) + ";";
                    line += row.Code + ";";

                    string dur = row.DurationDisplay ?? string.Empty;
                    // Padding happens while the separator is still a comma, so the dot counts
                    // toward the six characters: "8,0" → "0008,0" → "0008.0".
                    while (dur.Length < 6)
                    {
                        dur = "0" + dur;
                    }

                    dur = dur.Replace(",", ".");

                    line += dur;
                    tw.WriteLine(line);
                }
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Builds the name as "SageForAccountants_" plus the timestamp to the minute plus ".txt".
        /// Extra-hours mode prefixes the localised label with its spaces removed, and absences mode
        /// prefixes the absences label. ModeAll, vacations and any other value get the bare name.
        /// </summary>
        public static string GetFileName(int mode, DateTime stamp)
        {
            string stampStr = stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture);
            string baseName = "SageForAccountants_" + stampStr + ".txt";

            return mode switch
            {
                ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty) + baseName,
                ModeAbsences => Resx.Absences + baseName,
                _ => baseName
            };
        }
    }
}
