/*
 * Turns an employee's extra hours, absences and night-work time in a date range into export rows,
 * then writes them as semicolon-separated text lines and names the file. BuildRows is the entry
 * point: for each requested employee it runs the extra-hour, absence and night-work builders in
 * that fixed order, and they all append to one shared list. Each builder resolves the employee
 * number the same way. BuildTxtUtf8 then pads, formats and joins each row's fields. GetFileName
 * builds a timestamped name that depends on the same mode values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.domain.Constants;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Exportação para Dynamics NAV: linhas de horas extra, ausências e trabalho noturno (TS05),
    /// serializadas em texto separado por <c>;</c> (número, código, data <c>ddMMyyyy</c>, quantidade, <c>H</c>).
    /// </summary>
    public static class DynamicsNavPortalExport
    {
        /// <summary>
        /// Mode values select which row kinds BuildRows emits and which prefix GetFileName uses;
        /// ModeAll turns on all three builders.
        /// </summary>
        public const int ModeAll = 0;
        public const int ModeExtraHours = 1;
        public const int ModeAbsences = 2;
        public const int ModeNightWork = 3;

        /// <summary>
        /// One output line before formatting; Funcionario is carried on the row but BuildTxtUtf8
        /// does not write it, and Horas defaults to the unit marker "H".
        /// </summary>
        public sealed class Row
        {
            public string Numero { get; init; } = string.Empty;
            public string Funcionario { get; init; } = string.Empty;
            public DateTime Data { get; init; }
            public string Codigo { get; init; } = string.Empty;
            public string Duracao { get; init; } = string.Empty;
            public string Horas { get; init; } = "H";
        }

        /// <summary>
        /// Rows come out grouped by employee in the order of employeeIdsOrdered, so a repeated id
        /// produces its rows twice. A mode outside the four constants sets no flag and yields an
        /// empty list.
        /// </summary>
        public static List<Row> BuildRows(ILogicContext logic, IReadOnlyList<Guid> employeeIdsOrdered, DateTime filterStartDate, DateTime filterEndInclusive, int mode)
        {
            var doExtra = mode == ModeAll || mode == ModeExtraHours;
            var doAbs = mode == ModeAll || mode == ModeAbsences;
            var doNight = mode == ModeAll || mode == ModeNightWork;
            // The enabled-employee list is used when present, otherwise the full list, otherwise
            // nothing; ids with no matching aggregate are skipped silently.
            IEnumerable<EmployeeAggregateDto> list = logic.EmployeeDetails.EmployeeEnabledList
                                                     ?? logic.EmployeeDetails.EmployeeList
                                                     ?? Enumerable.Empty<EmployeeAggregateDto>();
            var rows = new List<Row>();
            foreach (Guid id in employeeIdsOrdered)
            {
                EmployeeAggregateDto? agg = list.FirstOrDefault(e => e.IdEmployees == id);
                if (agg == null)
                {
                    continue;
                }

                EmployeeDto employeeDto = agg.Employee;
                var idList = new List<Guid> { id };
                // Parameters are read once per employee and shared by the extra-hour threshold and
                // the night-window times.
                EmployeeParameterSettings employeeParameters = logic.Core.GetEmployeeParametersDto(employeeDto);
                if (doExtra)
                {
                    AppendExtraHourRows(logic, employeeDto, idList, filterStartDate, filterEndInclusive, employeeParameters, rows);
                }

                if (doAbs)
                {
                    AppendAbsenceRows(logic, employeeDto, idList, filterStartDate, filterEndInclusive, rows);
                }

                if (doNight)
                {
                    AppendNightWorkRows(logic, employeeDto, id, filterStartDate, filterEndInclusive, employeeParameters, rows);
                }
            }

            return rows;
        }

        /// <summary>
        /// Extra-hour records in the range are sorted by date, one row per record, coded from its
        /// extra-hour type.
        /// </summary>
        private static void AppendExtraHourRows(ILogicContext logic, EmployeeDto employeeDto, List<Guid> idList, DateTime startDate, DateTime endInclusive, EmployeeParameterSettings employeeParameters, List<Row> rows)
        {
            List<ExtraHourDto> extras = logic.CrudService.GetByFilters<ExtraHourDto>(new[]
            {
                CrudFilter.In("IdEmployees", idList),
                CrudFilter.Between("Date", startDate, endInclusive)
            }).OrderBy(x => x.Date).ToList();
            if (extras.Count == 0)
            {
                return;
            }

            int minHoursToExport = employeeParameters.MinExtraHoursToExport;
            foreach (ExtraHourDto row in extras)
            {
                string dur = row.Quantity.ToString(CultureInfo.InvariantCulture);
                // The HR number is trimmed and used when non-empty; otherwise the internal
                // employee number is used. BuildTxtUtf8 later zero-pads whichever value is chosen.
                string rh = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(rh))
                {
                    rh = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                }

                // A positive threshold is subtracted from each record, and only the remainder is
                // exported. For example, with a threshold of 2, a quantity of 3.5 becomes "1.50",
                // while quantities of 2 or less are skipped. With no threshold, the raw quantity
                // is written in invariant form.
                if (minHoursToExport > 0)
                {
                    try
                    {
                        if ((decimal)minHoursToExport > row.Quantity)
                        {
                            continue;
                        }

                        var newHours = row.Quantity - minHoursToExport;
                        if (newHours > 0)
                        {
                            dur = String.Format(CultureInfo.InvariantCulture, "{0:0.00}", newHours);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        logic.LogExceptions(string.Empty, e, nameof(DynamicsNavPortalExport));
                    }
                }
                rows.Add(new Row
                {
                    Numero = rh,
                    Funcionario = employeeDto.Name ?? string.Empty,
                    Data = row.Date,
                    Codigo = logic.Core.GetCodeFromTypeExtraHours(row.IdTypeExtraHours) ?? string.Empty,
                    Duracao = dur,
                    Horas = "H"
                });
            }
        }

        /// <summary>
        /// Each absence becomes one row dated at its start date and coded with its reason code; a
        /// null or empty result adds nothing.
        /// </summary>
        private static void AppendAbsenceRows(ILogicContext logic, EmployeeDto employeeDto, List<Guid> idList, DateTime startDate, DateTime endInclusive, List<Row> rows)
        {
            List<AbsenceWithReasonDto>? abs = logic.AbsenceRepository.GetAbsencesWithReasonListDto(idList, startDate, endInclusive, null, 0, 1, true);
            if (abs == null || abs.Count == 0)
            {
                return;
            }

            foreach (AbsenceWithReasonDto a in abs)
            {
                TimeSpan t = new TimeSpan(a.Hours, a.Minutes, 0);
                // Absences of 0.2 hours (12 minutes) or less are dropped.
                if (t.TotalHours <= 0.2)
                {
                    continue;
                }

                // A minutes part above 10 rounds up by an hour, then only the hours part is
                // written. For example, 1h15 becomes 2h15 and exports "2", while 1h05 exports "1".
                if (t.Minutes > 10)
                {
                    t += new TimeSpan(1, 0, 0);
                }

                string rh = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(rh))
                {
                    rh = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                }

                rows.Add(new Row
                {
                    Numero = rh,
                    Funcionario = employeeDto.Name ?? string.Empty,
                    Data = a.StartDate,
                    Codigo = a.ReasonCode ?? string.Empty,
                    Duracao = t.Hours.ToString(CultureInfo.InvariantCulture),
                    Horas = "H"
                });
            }
        }

        /// <summary>
        /// Each day in the range gets at most one row, coded "TS05", holding the whole hours an
        /// employee was clocked in inside that day's night window.
        /// </summary>
        private static void AppendNightWorkRows(ILogicContext logic, EmployeeDto employeeDto, Guid employeeId, DateTime filterStartDate, DateTime filterEndInclusive, EmployeeParameterSettings employeeParameters, List<Row> rows)
        {
            // Schedules are fetched from the day before the range through the end of the day after
            // it, so shifts that cross midnight at either edge are found.
            var schedules = logic.Core.GetSchedulesDictionary(employeeId, filterStartDate.Date.AddDays(-1), AppConstants.GetEndDay(filterEndInclusive.Date.AddDays(1)));
            DateTime nStart = employeeParameters.ExtraHourNightShift;
            DateTime nEnd = employeeParameters.ExtraHourNightShiftEnd;
            for (DateTime day = filterStartDate.Date; day.Date <= filterEndInclusive.Date; day = day.AddDays(1))
            {
                // Movements are read between the schedule's day start and end when the employee
                // has a schedule that day; otherwise the calendar day up to 23:59:59 is used.
                DateTime start = new DateTime(day.Year, day.Month, day.Day, 0, 0, 0);
                DateTime end = new DateTime(day.Year, day.Month, day.Day, 23, 59, 59);
                bool start1 = false;
                if (schedules.ContainsKey(day.Date) && schedules[day.Date].EmployeeHasSchedule)
                {
                    start = schedules[day.Date].StartOfDay;
                    end = schedules[day.Date].EndOfDay;
                    start1 = schedules[day.Date].StartPreviousDay;
                }

                // The window opens on this day at the night-start time and closes the next day at
                // the night-end time. For example, with 22:00 and 07:00 on the 5th, it runs from
                // 22:00 on the 5th to 07:00 on the 6th. A schedule that starts the previous day
                // shifts both ends back one day.
                var ns = new DateTime(day.Year, day.Month, day.Day, nStart.Hour, nStart.Minute, nStart.Second);
                DateTime ne = new DateTime(day.Year, day.Month, day.Day, nEnd.Hour, nEnd.Minute, nEnd.Second);
                ne = ne.AddDays(1);
                if (start1)
                {
                    ns = ns.AddDays(-1);
                    ne = ne.AddDays(-1);
                }

                // MinValue stands for "no entry seen yet", so an exit with no earlier entry
                // measures its overlap from the window start.
                DateTime lastEntryNonDefaultDate = DateTime.MinValue;
                List<MovementDto> movements = logic.MovementRepository.GetList(new List<Guid> { employeeId }, start, end, true, false);
                // Only movements with a blank work code or "0" count, and they must be in time
                // order so each exit pairs with the latest entry before it.
                List<MovementDto> movementsToUse = movements.Where(m => string.IsNullOrWhiteSpace(m.WorkCode) || m.WorkCode == "0")
                                                           .OrderBy(m => m.Date)
                                                           .ToList();
                TimeSpan totalDay = TimeSpan.Zero;
                bool moved1 = false;
                foreach (MovementDto movement in movementsToUse)
                {
                    var type = movement.MovimentType;
                    var movementDate = movement.Date;
                    // An entry before the night end on the opening day, such as 05:00 on the 5th
                    // in the example above, marks time that may belong to the early-morning part.
                    if (type == AppIdentifiers.idMovimentsTypeEntryWork || type == AppIdentifiers.idMovimentsTypeEntryAfterBreak || type == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        lastEntryNonDefaultDate = movementDate;
                        if (movementDate < ne.AddDays(-1))
                        {
                            moved1 = true;
                        }
                    }
                    else if (type == AppIdentifiers.idMovimentsTypeExitWork || type == AppIdentifiers.idMovimentsTypeExitForBreak || type == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        // The span from the last entry to this exit is clipped to the window. An
                        // exit after the window end counts from the later of the entry and the
                        // window start to the window end. An exit inside the window counts from
                        // that same later point to the exit. Exits at or before the window start
                        // add nothing here.
                        if (movementDate > ns)
                        {
                            if (movementDate > ne)
                            {
                                if (lastEntryNonDefaultDate < ne)
                                {
                                    if (lastEntryNonDefaultDate < ns)
                                    {
                                        totalDay += ne - ns;
                                        moved1 = false;
                                    }
                                    else
                                    {
                                        totalDay += ne - lastEntryNonDefaultDate;
                                        moved1 = false;
                                    }
                                }
                            }
                            else
                            {
                                if (lastEntryNonDefaultDate < ns)
                                {
                                    totalDay += movementDate - ns;
                                    moved1 = false;
                                }
                                else
                                {
                                    totalDay += movementDate - lastEntryNonDefaultDate;
                                    moved1 = false;
                                }
                            }
                        }

                        // If the entry fell in the early-morning part and no overlap was counted
                        // above, the time from the entry up to the exit or the night-end time on
                        // the opening day, whichever is earlier, is added.
                        if (moved1)
                        {
                            // For example, an entry at 05:00 and an exit at 09:00 on the 5th miss
                            // the main window. The limit is then the earlier of 09:00 and 07:00,
                            // so two hours are added.
                            DateTime previousDayMidnight = movementDate < ne.AddDays(-1) ? movementDate : ne.AddDays(-1);
                            if (lastEntryNonDefaultDate < previousDayMidnight)
                            {
                                totalDay += previousDayMidnight - lastEntryNonDefaultDate;
                            }

                            moved1 = false;
                        }
                    }
                }

                // Only a minutes part above 55 rounds up, and the minutes are then dropped. For
                // example, 2h56 exports "3" and 2h50 exports "2". A total under one hour produces
                // no row.
                if (totalDay.Minutes > 55)
                {
                    totalDay = totalDay.Add(new TimeSpan(1, 0, 0));
                }

                if (totalDay.Hours > 0)
                {
                    string rh = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
                    if (string.IsNullOrEmpty(rh))
                    {
                        rh = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
                    }
                    var hr = totalDay.Hours;
                    rows.Add(new Row
                    {
                        Numero = rh,
                        Funcionario = employeeDto.Name ?? string.Empty,
                        Data = new DateTime(day.Year, day.Month, day.Day),
                        Codigo = "TS05",
                        Duracao = hr.ToString(CultureInfo.InvariantCulture).Replace('.', ','),
                        Horas = "H"
                    });
                }
            }
        }

        /// <summary>
        /// Builds ddMMyyyy by left-padding the day and month to two digits. For example, 5 March
        /// 2024 becomes "05032024"; the year is written unpadded.
        /// </summary>
        private static string DateBuilder(DateTime date)
        {
            string day = date.Day.ToString(CultureInfo.InvariantCulture);
            if (day.Length == 1)
            {
                day = "0" + date.Day.ToString(CultureInfo.InvariantCulture);
            }

            string month = date.Month.ToString(CultureInfo.InvariantCulture);
            if (month.Length == 1)
            {
                month = "0" + date.Month.ToString(CultureInfo.InvariantCulture);
            }
            string year = date.Year.ToString(CultureInfo.InvariantCulture);
            return day + month + year;
        }

        /// <summary>
        /// Each line reads number;code;date;quantity;unit, and the number is left-padded with zeros
        /// to at least five characters, so "42" becomes "00042".
        /// </summary>
        public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
        {
            using var ms = new MemoryStream();
            using (StreamWriter sw = ImportExportTxtEncoding.CreateWriter(ms, 2048, true))
            {
                foreach (Row row in rows)
                {
                    string rh = row.Numero;
                    for (; rh.Length < 5; rh = "0" + rh)
                    {
                    }

                    string line = rh + ";";
                    line = line + row.Codigo + ";";
                    line = line + DateBuilder(row.Data) + ";";
                    string qty = StringHelper.FormatQuantity(row.Duracao);
                    // A trailing ".00" or ",00" is removed, and any remaining comma becomes a dot.
                    // For example, "2,00" becomes "2" and "2,50" becomes "2.50".
                    qty = qty.Replace(".00", string.Empty).Replace(",00", string.Empty);
                    line = line + qty.Replace(",", ".") + ";";
                    line += row.Horas;
                    sw.WriteLine(line);
                }
            }

            return ms.ToArray();
        }

        /// <summary>
        /// The name is "Dynamics" plus the timestamp as yyyy_MM_dd_HH_mm plus ".txt". Extra-hours
        /// mode prefixes the localized label with its spaces removed, absences mode prefixes its
        /// label unchanged, and other modes add no prefix.
        /// </summary>
        public static string GetFileName(int mode, DateTime stamp)
        {
            string part = "Dynamics" + stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
            string name = mode switch
            {
                ModeAll => part,
                ModeExtraHours => Resx.ExtraHrs.Replace(" ", string.Empty) + part,
                ModeAbsences => Resx.Absences + part,
                ModeNightWork => part,
                _ => part
            };
            return name;
        }
    }
}
