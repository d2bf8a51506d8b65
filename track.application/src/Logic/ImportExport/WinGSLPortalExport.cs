/*
 * Builds fixed-layout text lines for the selected employees over a date range. Each employee gets
 * one "H" line with the total extra hours from the work-resume aggregate. They also get one "F"
 * line for each absence reason code, carrying that code's summed hours. BuildRows produces the
 * rows, sorted by employee number. BuildTextFileUtf8 then writes each row after a four-character
 * company prefix and adds a fixed trailing field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using track.application.Dtos.Aggregates;
using track.application.Interfaces;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Winf.GSL text export (extra hours / absence extracts).
/// </summary>
public static class WinGSLPortalExport
{
    /// <summary>
    /// Builds extract rows per employee from the work resume aggregate (extra hours)
    /// and from the absences with reason (hours per reason code).
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIds,
        DateTime startDate,
        DateTime endInclusive)
    {
        // Uses the enabled list when it is not null, falling back to the full list; ids found in
        // neither are skipped.
        IEnumerable<EmployeeAggregateDto> employees =
            logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<EmployeeAggregateDto>();

        List<Row> lines = new();

        foreach (Guid id in employeeIds)
        {
            EmployeeAggregateDto? emp = employees.FirstOrDefault(e => e.IdEmployees == id);
            if (emp is null)
            {
                continue;
            }

            List<Guid> one = new() { id };
            // The query runs per employee, so workRows belongs to this employee alone.
            List<WorkResumeAggregateDto> workRows = logic.WorkResumeRepository.GetWorkResumeAggregate(
                one, startDate, endInclusive,
                false, false, true, true, false, false, false);

            if (workRows != null && workRows.Count > 0)
            {
                WorkResumeAggregateDto resume = workRows[0];
                // Year and month for the H line come from the first returned row's date; a month
                // of 3 becomes "03".
                DateTime m = resume.WorkResume.Date;
                string monthStr = m.Month < 10 ? "0" + m.Month.ToString(CultureInfo.InvariantCulture) : m.Month.ToString(CultureInfo.InvariantCulture);
                double sumHours = 0;
                foreach (WorkResumeAggregateDto w in workRows)
                {
                    DateTime extra = w.WorkResume.ExtraHours;
                    // Only the time of day of ExtraHours is used, so 02:30:00 adds 2.5 hours.
                    TimeSpan ts = new(extra.Hour, extra.Minute, extra.Second);
                    sumHours += ts.TotalHours;
                }

                // The "#000.00" format pads to at least three integer digits: 2.5 gives "002.50",
                // while 1234.5 gives "1234.50", which is wider.
                string sHours = sumHours.ToString("#000.00", CultureInfo.InvariantCulture);
                lines.Add(new Row
                {
                    RegType = "H",
                    Ref = "HE ",
                    NumFunc = resume.Employee.Number.ToString("#0000", CultureInfo.InvariantCulture),
                    Year = m.Year.ToString(CultureInfo.InvariantCulture),
                    Month = monthStr,
                    NHoras = sHours
                });
            }

            Dictionary<string, double> reasonHours = new(StringComparer.Ordinal);
            List<AbsenceWithReasonDto> absRows = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                one, startDate, endInclusive, null, 0, 1, true);

            if (absRows != null && absRows.Count > 0)
            {
                foreach (AbsenceWithReasonDto abs in absRows)
                {
                    string code = abs.ReasonCode ?? string.Empty;
                    // Reason codes are right-padded to three characters to match "HE ", for
                    // example "F" becomes "F  "; longer codes stay whole and null becomes three
                    // spaces.
                    while (code.Length < 3)
                    {
                        code += " ";
                    }

                    if (!reasonHours.ContainsKey(code))
                    {
                        reasonHours[code] = 0;
                    }

                    double add;
                    // One day or less counts its hours and minutes (3 h 30 gives 3.5); longer
                    // absences count 8 hours a day (2 days gives 16).
                    if (abs.Absence.NumberDays <= 1)
                    {
                        TimeSpan ts = new(abs.Hours, abs.Minutes, 0);
                        add = ts.TotalHours;
                    }
                    else
                    {
                        add = abs.Absence.NumberDays * 8;
                    }

                    reasonHours[code] += add;
                }

                // Every F line for this employee takes its year and month from the first absence's
                // start date.
                AbsenceWithReasonDto first = absRows[0];
                foreach (string code in reasonHours.Keys.ToList())
                {
                    double hours = reasonHours[code];
                    DateTime sd = first.StartDate;
                    string monthStr = sd.Month < 10 ? "0" + sd.Month.ToString(CultureInfo.InvariantCulture) : sd.Month.ToString(CultureInfo.InvariantCulture);
                    lines.Add(new Row
                    {
                        RegType = "F",
                        Ref = code,
                        NumFunc = emp.Number.ToString("#0000", CultureInfo.InvariantCulture),
                        Year = sd.Year.ToString(CultureInfo.InvariantCulture),
                        Month = monthStr,
                        NHoras = hours.ToString("#000.00", CultureInfo.InvariantCulture)
                    });
                }
            }
        }

        // Sorting is by employee number only and OrderBy is stable, so each employee's H line
        // stays ahead of their F lines.
        return lines.OrderBy(r => r.NumFunc, StringComparer.Ordinal).ToList();
    }

    /// <summary>
    /// Pads or truncates the company name to exactly four characters: "AB" becomes "AB  " and
    /// "ABCDEF" becomes "ABCD". Any exception, for example from missing parameters, yields four
    /// spaces.
    /// </summary>
    public static string GetCompanyPrefix4(ILogicContext logic)
    {
        try
        {
            string cn = logic.Parameters.ParametersDto.CompanyName ?? string.Empty;
            while (cn.Length < 4)
            {
                cn += " ";
            }

            return cn.Length > 4 ? cn.Substring(0, 4) : cn;
        }
        catch
        {
            return "    ";
        }
    }

    /// <summary>Writes Winf.GSL lines as text.</summary>
    public static byte[] BuildTextFileUtf8(ILogicContext logic, IEnumerable<Row> rows)
    {
        string companyPrefix = GetCompanyPrefix4(logic);
        using MemoryStream ms = new();
        // The writer is disposed before ToArray, so buffered text reaches the stream first.
        using (StreamWriter sw = ImportExportTxtEncoding.CreateWriter(ms, 1024, true))
        {
            foreach (Row row in rows)
            {
                StringBuilder sb = new();
                sb.Append(companyPrefix);
                sb.Append(row.NumFunc);
                sb.Append(row.Year);
                sb.Append(row.Month);
                sb.Append(row.RegType);
                sb.Append(row.Ref);
                sb.Append(row.NHoras.Replace(',', '.'));
                // Each line is prefix + number + year + month + type + reference + hours +
                // "00000000", with no separators, so field widths set the columns.
                sb.Append("00000000");
                sw.WriteLine(sb.ToString());
            }
        }

        return ms.ToArray();
    }

    /// <summary>
    /// Holds one extract line as preformatted strings; BuildTextFileUtf8 concatenates them without
    /// further padding.
    /// </summary>
    public sealed class Row
    {
        public string RegType { get; init; } = string.Empty;

        public string Ref { get; init; } = string.Empty;

        public string NumFunc { get; init; } = string.Empty;

        public string Year { get; init; } = string.Empty;

        public string Month { get; init; } = string.Empty;

        public string NHoras { get; init; } = string.Empty;
    }
}
