/*
 * Turns vacation records for the chosen employees into export rows and writes them as
 * tab-separated text. BuildRows loads vacations for the period, keeps only those whose employee is
 * in the employee details list, and sorts them by employee number, start day and the Old flag. It
 * then merges spans that overlap or touch into one row per unbroken span.
 * BuildTabSeparatedFileWindows1252 takes those rows and returns the encoded bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Interfaces;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Portal Meta4: build rows from vacation dto, merge contiguous spans per employee, then write TAB text.
/// </summary>
public static class Meta4PortalExport
{
    /// <summary>
    /// One output line. RegType holds the same default value in every row, and TypeF is "FE" or
    /// "FA" depending on the merged span's Old flag.
    /// </summary>
    public sealed class Row
    {
        public string RegType { get; init; } = "44";
        public string NumFunc { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        public DateTime DateInit { get; init; }
        public DateTime DateEnd { get; init; }
        public string TypeF { get; init; } = string.Empty;
    }

    /// <summary>
    /// Working copy of one vacation span. Start and End are settable so the merge step can stretch
    /// End as adjacent spans are absorbed.
    /// </summary>
    private sealed class VacationSegment
    {
        public Guid IdEmployees { get; init; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool Old { get; init; }
        public int Number { get; init; }
        public string Name { get; init; } = string.Empty;
    }

    /// <summary>
    /// Loads vacations via <c>GetVacationListDto</c>, maps <c>EmployeeAggregateDto</c> in memory by employee id,
    /// then greedily merges contiguous vacation date spans per employee.
    /// </summary>
    public static List<Row> BuildRows(ILogicContext logic, IReadOnlyList<Guid> employeeIds, DateTime startDate, DateTime endInclusive)
    {
        if (employeeIds.Count == 0) return new List<Row>();

        // The enabled list is used whenever it is non-null, so vacations of employees missing from
        // it are dropped in the loop below.
        var employees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<track.application.Dtos.Aggregates.EmployeeAggregateDto>();
        var vacationsDto = logic.VacationRepository.GetVacationListDto(employeeIds.ToList(), startDate, endInclusive,
            1);
        if (vacationsDto == null || vacationsDto.Count == 0) return new List<Row>();

        var segments = new List<VacationSegment>();
        foreach (var v in vacationsDto)
        {
            // Linear search per vacation. A vacation whose employee is not found is skipped.
            var emp = employees.FirstOrDefault(e => e.IdEmployees == v.IdEmployees);
            if (emp == null) continue;
            // Start and End keep only the date part, so the adjacency test below compares whole
            // days.
            segments.Add(new VacationSegment
            {
                IdEmployees = v.IdEmployees,
                Start = v.StartDate.Date,
                End = v.EndDate.Date,
                Old = v.Old,
                Number = emp.Number,
                Name = emp.Name ?? string.Empty
            });
        }

        // Sorting puts each employee's spans in start order. The merge loop therefore only has to
        // compare each span with the last merged one.
        segments = segments
            .OrderBy(s => s.Number)
            .ThenBy(s => s.Start)
            .ThenBy(s => s.Old)
            .ToList();

        var merged = new List<VacationSegment>();
        foreach (var s in segments)
        {
            var last = merged.Count > 0 ? merged[merged.Count - 1] : null;
            // Merges when the span has the same employee and Old flag and starts no later than the
            // day after the last end. Days 1–3 then 4–6 give 4 ≤ 3+1, so one span 1–6. Days 1–3
            // then 5–6 give 5 > 4, so two rows. A span with the other Old flag sorted between them
            // also starts a new row.
            if (last != null
                && last.IdEmployees == s.IdEmployees
                && last.Old == s.Old
                && s.Start <= last.End.AddDays(1))
            {
                // A span lying inside the last one leaves End unchanged.
                if (s.End > last.End) last.End = s.End;
                continue;
            }

            // A fresh object is added, so later End extensions change only the merged list and not
            // the sorted input.
            merged.Add(new VacationSegment
            {
                IdEmployees = s.IdEmployees,
                Start = s.Start,
                End = s.End,
                Old = s.Old,
                Number = s.Number,
                Name = s.Name
            });
        }
        return merged
            .Select(m => new Row
            {
                NumFunc = m.Number.ToString(CultureInfo.InvariantCulture),
                Name = m.Name,
                DateInit = m.Start,
                DateEnd = m.End,
                TypeF = m.Old ? "FE" : "FA"
            })
            .ToList();
    }

    /// <summary>CP1252 for accented letters; tab-separated with a header line followed by an empty line.</summary>
    public static byte[] BuildTabSeparatedFileWindows1252(IEnumerable<Row> rows)
    {
        // Code page 1252. Characters it cannot represent are replaced by the encoder's default
        // fallback.
        var enc = Encoding.GetEncoding(1252);
        using var ms = new MemoryStream();
        // leaveOpen keeps the MemoryStream usable after the writer is disposed at the end of this
        // block, which flushes everything before ToArray.
        using (var sw = new StreamWriter(ms, enc, bufferSize: 1024, leaveOpen: true))
        {
            // The two bare tab fields after start and end date add empty columns, and every data
            // line repeats them. The "º" sign is removed from the employee-number label.
            var header = Resx.Society + "\t" +
                         Resx.NoEmployee.Replace("º", string.Empty) + "\t" +
                         Resx.Name + "\t" +
                         Resx.StartDate + "\t" +
                         "\t" +
                         Resx.EndDate + "\t" +
                         "\t" +
                         Resx.AbsenceType;
            sw.WriteLine(header);
            sw.WriteLine(string.Empty);
            foreach (var r in rows)
            {
                var line = r.RegType + "\t" +
                           r.NumFunc + "\t" +
                           r.Name + "\t" +
                           r.DateInit.ToString(CultureInfo.CurrentCulture) + "\t" +
                           "\t" +
                           r.DateEnd.ToString(CultureInfo.CurrentCulture) + "\t" +
                           "\t" +
                           r.TypeF;
                sw.WriteLine(line);
            }
        }

        return ms.ToArray();
    }
}
