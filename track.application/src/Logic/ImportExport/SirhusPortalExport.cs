/*
 * Builds semicolon-separated rows for SIRHUSWeb and writes them as UTF-8 bytes. Employees are
 * processed in the order given. For each one the rows come in this order: optional "SA" rows (one
 * per day that has movements), "E" rows for extra hours, "A" rows for absences and "F" rows for
 * vacations. An employee id not found in the enabled list is skipped; if that list is null, the
 * full list is searched instead. Each row becomes the line "type;ref;number;date;hours".
 */
using System.Globalization;
using System.Text;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Logic.ImportExport;

/// <summary>
/// SIRHUSWeb state-of-day export: semicolon rows for meal subsidy (optional), extra hours, absences and vacations.
/// </summary>
public static class SirhusPortalExport
{
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIdsOrdered,
        DateTime startDate,
        DateTime endInclusive,
        bool includeSubFood)
    {
        // The enabled list is preferred, and the full list is used only when the enabled list is
        // null.
        var empList = (logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList) ?? Enumerable.Empty<EmployeeAggregateDto>();
        var rows = new List<Row>();
        // The set is cleared for each employee, so each calendar day gets at most one "SA" row
        // per employee.
        var subSeen = new HashSet<DateTime>();

        foreach (var id in employeeIdsOrdered)
        {
            var emp = empList.FirstOrDefault(e => e.IdEmployees == id);
            if (emp == null)
                continue;

            var singleId = new List<Guid> { id };
            subSeen.Clear();

            if (includeSubFood)
            {
                foreach (var m in logic.MovementRepository
                    .GetList(singleId, startDate, endInclusive, true, false, 1, false)
                    .OrderBy(x => x.Date))
                {
                    var key = m.Date.Date;
                    if (!subSeen.Add(key))
                        continue;
                    // A day with any number of movements produces one "SA" row with NHoras "1",
                    // dated with the first movement of that day.
                    rows.Add(new Row
                    {
                        RegType = "SA",
                        Ref = "000",
                        NumFunc = emp.Number.ToString(CultureInfo.InvariantCulture),
                        Data = m.Date,
                        NHoras = "1"
                    });
                }
            }

            var extras = logic.CrudService.GetByFilters<ExtraHourDto>(new[]
                    {
                        CrudFilter.In("IdEmployees", singleId),
                        CrudFilter.Between("Date", startDate, endInclusive)
                    })
                .OrderBy(x => x.Date)
                .ToList();

            if (extras.Count > 0)
            {
                // Rows not filtered out by the minimum export the full quantity. For example, with
                // a minimum of 2, a quantity of 3 is exported as "3" and a quantity of 2 is
                // skipped.
                var minH = logic.Core.GetMinExtraHoursToExport(emp.Employee);
                foreach (var ext in extras)
                {
                    // With a configured minimum, hours at or below it are not exported.
                    if (minH > 0)
                    {
                        try
                        {
                            if (minH > ext.Quantity)
                                continue;
                            if (ext.Quantity - minH <= decimal.Zero)
                                continue;
                        }
                        catch (Exception ex)
                        {
                            // If the comparison throws, the exception is logged and the row is
                            // still added.
                            logic.LogExceptions(string.Empty, ex, "SirhusPortalExport");
                        }
                    }
                    rows.Add(new Row
                    {
                        RegType = "E",
                        Ref = "000",
                        NumFunc = emp.Number.ToString(CultureInfo.InvariantCulture),
                        Data = ext.Date,
                        NHoras = ext.Quantity.ToString(CultureInfo.InvariantCulture)
                    });
                }
            }

            var absenceRows = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                singleId,
                startDate,
                endInclusive,
                null,
                0,
                1,
                true);
            if (absenceRows != null && absenceRows.Count > 0)
            {
                foreach (var ar in absenceRows)
                {
                    // Only "A" rows use RhEmployeeNumber, falling back to Number when it is empty.
                    // All other row types use Number.
                    var rhNum = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                    if (string.IsNullOrEmpty(rhNum))
                        rhNum = emp.Number.ToString(CultureInfo.InvariantCulture);
                    // An absence of at most one day is expressed in hours, so 2 h 30 min gives
                    // 2.5. A longer absence uses its number of days.
                    var nHoras = ar.Absence.NumberDays <= 1
                        ? new TimeSpan(ar.Hours, ar.Minutes, 0).TotalHours
                        : (double)ar.Absence.NumberDays;
                    rows.Add(new Row
                    {
                        RegType = "A",
                        Ref = ar.ReasonCode ?? string.Empty,
                        NumFunc = rhNum,
                        Data = ar.StartDate,
                        NHoras = nHoras.ToString(CultureInfo.InvariantCulture).Replace('.', ',')
                    });
                }
            }

            var vacations = logic.VacationRepository.GetVacationListDto(
                singleId,
                startDate,
                endInclusive,
                1);
            if (vacations is { Count: > 0 })
            {
                foreach (var vacation in vacations)
                {
                    rows.Add(new Row
                    {
                        RegType = "F",
                        Ref = "000",
                        NumFunc = emp.Number.ToString(CultureInfo.InvariantCulture),
                        Data = vacation.StartDate,
                        NHoras = vacation.NumberDays.ToString(CultureInfo.InvariantCulture).Replace('.', ',')
                    });
                }
            }
        }

        return rows;
    }

    public static byte[] BuildSemicolonFileUtf8(IEnumerable<Row> rows)
    {
        // UTF8Encoding(true) writes a byte-order mark at the start of the file.
        var enc = new UTF8Encoding(true);
        using var ms = new MemoryStream();
        // leaveOpen keeps the stream usable after the writer is disposed. Disposing the writer
        // first flushes it, so ToArray sees every line.
        using (var sw = new StreamWriter(ms, enc, 1024, leaveOpen: true))
        {
            foreach (var r in rows)
            {
                // The date is formatted with the current culture, so the date text depends on the
                // machine's regional settings.
                var line = r.RegType + ";" + r.Ref + ";" + r.NumFunc + ";" + r.Data.ToString(CultureInfo.CurrentCulture) + ";" + r.NHoras;
                sw.WriteLine(line);
            }
        }

        return ms.ToArray();
    }

    public sealed class Row
    {
        public string RegType { get; init; } = string.Empty;
        public string Ref { get; init; } = string.Empty;
        public string NumFunc { get; init; } = string.Empty;
        public DateTime Data { get; init; }
        public string NHoras { get; init; } = string.Empty;
    }
}
