/*
 * Gathers extra-hour and absence records for the chosen employees and period into a flat list of
 * rows. Those rows are rendered either as a semicolon-separated text file or as a ClosedXML
 * workbook that totals durations per employee number and code. BuildRows walks the ids in the
 * given order and uses the mode constant to choose its queries. Extra hours are matched against
 * work resumes and reduced by a per-employee minimum, while absences are expressed in days,
 * half-hour steps or plain hours. A failure in either part is logged and ends that part for that
 * employee only. Both outputs consume the same row list, so BuildRows runs first and the file-name
 * methods only format timestamps.
 */
using System.Data;
using System.Globalization;
using System.IO;
using ClosedXML.Excel;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Logic.ImportExport;

/// <summary>
/// Builds Eticadata portal data (TXT + summary Excel) from extra hours and/or absences.
/// </summary>
public static class EticadataPortalExport
{
    /// <summary>
    /// Any other mode value turns off both parts, so BuildRows returns an empty list.
    /// </summary>
    public const int ModeAll = 0;
    public const int ModeExtraHours = 1;
    public const int ModeAbsences = 2;

    /// <summary>
    /// DurationDisplay feeds the text file, and TotalForExcel feeds the summary sheet's summed
    /// hours.
    /// </summary>
    public sealed class Row
    {
        public string EmployeeNumber { get; init; } = string.Empty;
        public string EmployeeName { get; init; } = string.Empty;
        public DateTime EventDate { get; init; }
        public string Code { get; init; } = string.Empty;
        public string DurationDisplay { get; init; } = string.Empty;
        public string ReasonDescription { get; init; } = string.Empty;
        /// <summary>For Excel summary hour total (TimeSpan as in report).</summary>
        public TimeSpan TotalForExcel { get; init; }
    }

    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIdsOrdered,
        DateTime startDate,
        DateTime endInclusive,
        int mode,
        bool roundAbsenceValues)
    {
        bool includeExtra = mode == ModeAll || mode == ModeExtraHours;
        bool includeAbsence = mode == ModeAll || mode == ModeAbsences;

        // Uses the enabled list when present and the full list otherwise. Ids not found in the
        // chosen list are skipped without a row.
        var employees = logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList
            ?? Enumerable.Empty<EmployeeAggregateDto>();
        // A missing type table becomes empty, so type lookups fail and rows get an empty Code and
        // description.
        var typeExtraHours = logic.AuxiliarTables.TypeExtraHours ?? new List<TypeExtraHourDto>();
        var rows = new List<Row>();

        foreach (var id in employeeIdsOrdered)
        {
            var employeeAgg = employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employeeAgg == null)
                continue;
            var employee = employeeAgg.Employee;

            if (includeExtra)
            {
                try
                {
                    var employeeId = new List<Guid> { id };
                    List<ExtraHourDto> hours = logic.CrudService.GetByFilters<ExtraHourDto>(
                        new[] { CrudFilter.In("IdEmployees", employeeId), CrudFilter.Between("Date", startDate, endInclusive) },
                        new[] { CrudOrderBy.Ascending("Date") });
                    if (hours != null && hours.Count > 0)
                    {
                        // Work resumes are queried only when the employee has extra hours in
                        // range.
                        var workResumes = logic.WorkResumeRepository.GetWorkResumeAggregate(employeeId, startDate, endInclusive,
                            false, false, true, true, false, false, false);
                        int toExcludeAsHour = logic.Core.GetMinExtraHoursToExport(employee);
                        foreach (var extraHour in hours)
                        {
                            var date = extraHour.Date;
                            // An extra hour is kept only when some work resume falls between the
                            // start of its calendar day and AppConstants.GetEndDay of that date.
                            var match = workResumes.FirstOrDefault(wr =>
                                wr.WorkResume.Date.Date >= date.Date && wr.WorkResume.Date <= AppConstants.GetEndDay(date));
                            if (match == null)
                                continue;

                            // This invariant text is used unchanged when no minimum applies.
                            string quantityDisplay = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
                            if (toExcludeAsHour > 0)
                            {
                                try
                                {
                                    // A quantity below the minimum drops the record, and one equal
                                    // to it leaves zero and is dropped too. For example, a minimum
                                    // of 2 and a quantity of 3.5 gives "1.50".
                                    if (toExcludeAsHour > extraHour.Quantity)
                                        continue;
                                    decimal afterExclude = extraHour.Quantity - toExcludeAsHour;
                                    if (afterExclude > decimal.Zero)
                                        quantityDisplay = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", afterExclude);
                                    else
                                        continue;
                                }
                                catch (Exception e)
                                {
                                    // If this block throws, the record continues with the
                                    // unreduced quantity.
                                    logic.LogExceptions(string.Empty, e, "EticadataPortalExport");
                                }
                            }

                            // Uses the trimmed RhEmployeeNumber and falls back to the internal
                            // Number when it is blank.
                            string empNum = (employee.RhEmployeeNumber ?? string.Empty).Trim();
                            if (empNum.Length == 0)
                                empNum = employee.Number.ToString(CultureInfo.InvariantCulture);

                            // The display text is parsed back and rounded to one decimal, away
                            // from zero, so "1.25" becomes 1.3. Non-positive results are skipped.
                            // TotalForExcel below uses this rounded value.
                            double hoursValue = Math.Round(Conversions.GetDouble(quantityDisplay, 0.0), 1, MidpointRounding.AwayFromZero);
                            if (hoursValue <= 0)
                                continue;

                            var typeRow = typeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);
                            rows.Add(new Row
                            {
                                EmployeeNumber = empNum,
                                EmployeeName = employee.Name ?? string.Empty,
                                EventDate = extraHour.Date,
                                Code = typeRow?.Code ?? string.Empty,
                                DurationDisplay = hoursValue.ToString("0.0", CultureInfo.InvariantCulture),
                                ReasonDescription = typeRow?.Description ?? string.Empty,
                                TotalForExcel = TimeSpan.FromHours(hoursValue)
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    // Rows already added for this employee stay, and the absence part still runs.
                    logic.LogExceptions("EticadataPortalExport extra hours", e, "BuildRows");
                }
            }

            if (includeAbsence)
            {
                try
                {
                    // The schedule window reaches one day past each end of the period and is keyed
                    // by date. It is read only for absences exported in days.
                    Dictionary<DateTime, ScheduleDto> Schedules = logic.Core.GetSchedulesDictionary(id,
                        startDate.Date.AddDays(-1), AppConstants.GetEndDay(endInclusive.AddDays(1)), false);
                    List<AbsenceWithReasonDto> absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                        new List<Guid> { id }, startDate, endInclusive, null, 0, 1, true);
                    // This continue moves on to the next employee, since absences are the last
                    // part of the loop body.
                    if (absences == null)
                        continue;

                    foreach (var absence in absences)
                    {
                        TimeSpan totalSpan = new TimeSpan(absence.Hours, absence.Minutes, 0);
                        if (totalSpan.TotalMinutes < 0)
                            continue;

                        string empNum = (employee.RhEmployeeNumber ?? string.Empty).Trim();
                        if (empNum.Length == 0)
                            empNum = employee.Number.ToString(CultureInfo.InvariantCulture);

                        string durationDisplay;
                        TimeSpan totalForExcel = totalSpan;
                        // Day-based absences default to "1.0" when the start date has no schedule.
                        // With a schedule, they become the ratio of absence time to that day's
                        // MinWorkHours, so 4h against 8h gives "0.5". TotalForExcel keeps the real
                        // span.
                        if (absence.Reason?.ExportedInDays == true)
                        {
                            durationDisplay = "1.0";
                            var absDay = absence.StartDate;
                            if (Schedules.ContainsKey(absDay.Date) && Schedules[absDay.Date].EmployeeHasSchedule)
                            {
                                var minwHours = Schedules[absDay.Date].MinWorkHours;
                                if (minwHours.Hour == totalSpan.Hours && minwHours.Minute == totalSpan.Minutes)
                                    durationDisplay = "1.0";
                                else
                                {
                                    TimeSpan convert = new TimeSpan(minwHours.Hour, minwHours.Minute, 0);
                                    double val = totalSpan.TotalHours / convert.TotalHours;
                                    val = Math.Round(val, 1, MidpointRounding.AwayFromZero);
                                    durationDisplay = string.Format(CultureInfo.InvariantCulture, "{0:0.0}", val);
                                }
                            }
                        }
                        else if (roundAbsenceValues)
                        {
                            // Rounds to half hours. 2h10 gives "2.5" with an Excel total of 2:30,
                            // and 2h45 gives "3.0" with 3:00. Exact hours stay, so 2h0 gives
                            // "2.0".
                            if (totalSpan.Minutes != 0)
                            {
                                if (totalSpan.Minutes > 30)
                                {
                                    durationDisplay = (totalSpan.Hours + 1) + ".0";
                                    totalForExcel = new TimeSpan(totalSpan.Hours + 1, 0, 0);
                                }
                                else
                                {
                                    durationDisplay = totalSpan.Hours + ".5";
                                    totalForExcel = new TimeSpan(totalSpan.Hours, 30, 0);
                                }
                            }
                            else
                            {
                                durationDisplay = totalSpan.Hours + ".0";
                                totalForExcel = new TimeSpan(totalSpan.Hours, 0, 0);
                            }
                        }
                        else
                        {
                            // Without rounding, the exact hours are shown with two decimals, so
                            // 1h20 gives "1.33".
                            durationDisplay = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", totalSpan.TotalHours);
                            totalForExcel = totalSpan;
                        }

                        rows.Add(new Row
                        {
                            EmployeeNumber = empNum,
                            EmployeeName = employee.Name ?? string.Empty,
                            EventDate = absence.StartDate,
                            Code = absence.ReasonCode ?? string.Empty,
                            DurationDisplay = durationDisplay,
                            ReasonDescription = absence.ReasonName ?? string.Empty,
                            TotalForExcel = totalForExcel
                        });
                    }
                }
                catch (Exception e)
                {
                    logic.LogExceptions("EticadataPortalExport absences", e, "BuildRows");
                }
            }
        }

        return rows;
    }

    /// <summary>Semicolon-separated TXT lines.</summary>
    public static byte[] BuildTxtUtf8(IReadOnlyList<Row> rows)
    {
        using var mem = new MemoryStream();
        // leaveOpen keeps mem usable after the writer is disposed. Flush is called before ToArray
        // so buffered text reaches the stream.
        using var sw = ImportExportTxtEncoding.CreateWriter(mem, 4096, leaveOpen: true);
        foreach (var r in rows)
        {
            string empNo = r.EmployeeNumber ?? string.Empty;
            // Employee numbers are zero-padded to five characters, so "42" becomes "00042".
            while (empNo.Length < 5)
                empNo = "0" + empNo;
            string line = empNo + ";";
            line += r.EventDate.ToString("ddMMyyyy", CultureInfo.InvariantCulture) + ";";
            line += r.Code + ";";
            string durNorm = r.DurationDisplay ?? string.Empty;
            // Pads to six characters and then turns any commas into dots. "1.5" becomes "0001.5"
            // and "2.50" becomes "002.50". Each line has four fields and no trailing separator.
            while (durNorm.Length < 6)
                durNorm = "0" + durNorm;
            durNorm = durNorm.Replace(",", ".");
            line += durNorm;
            sw.WriteLine(line);
        }
        sw.Flush();
        return mem.ToArray();
    }

    public static byte[] BuildSummaryExcelUtf8(IReadOnlyList<Row> rows, DateTime periodStart, DateTime periodEnd)
    {
        using var workbook = new XLWorkbook();
        var dt = new DataTable();
        dt.Columns.Add("Número", typeof(string));
        dt.Columns.Add("Nome funcionario", typeof(string));
        dt.Columns.Add("Codigo", typeof(string));
        dt.Columns.Add("Descrição", typeof(string));
        dt.Columns.Add("Quantidade (H)", typeof(TimeSpan));

        // Rows are grouped by employee number and code. The name and reason come from the first
        // row of each group, and TotalForExcel values are summed.
        var summary = new Dictionary<(string, string), (string Name, string Reason, TimeSpan Total)>();
        foreach (var r in rows)
        {
            string name = r.EmployeeName;
            string number = r.EmployeeNumber ?? string.Empty;
            string code = r.Code ?? string.Empty;
            string reason = r.ReasonDescription;
            var key = (number, code);
            if (summary.ContainsKey(key))
            {
                var o = summary[key];
                summary[key] = (o.Name, o.Reason, o.Total.Add(r.TotalForExcel));
            }
            else
            {
                summary[key] = (name, reason, r.TotalForExcel);
            }
        }

        foreach (var kvp in summary)
            dt.Rows.Add(kvp.Key.Item1, kvp.Value.Name, kvp.Key.Item2, kvp.Value.Reason, kvp.Value.Total);

        // InsertRowsAbove pushes the table down two rows. Row 1 then holds the "Periodo" label
        // with the start and end dates in columns 2 and 3, and row 2 stays blank.
        var workSheet = workbook.Worksheets.Add(dt, "Eticadata");
        workSheet.Row(1).InsertRowsAbove(2);
        workSheet.Row(1).Cell(1).Value = "Periodo";
        workSheet.Row(1).Cell(2).Value = periodStart;
        workSheet.Row(1).Cell(3).Value = periodEnd;
        workSheet.Columns().AdjustToContents();

        using var stream = new MemoryStream();
        workbook.SaveAs(stream);
        return stream.ToArray();
    }

    /// <summary>
    /// The timestamp runs down to the minute. Extra-hours names take the localized prefix with its
    /// spaces removed, absence names take the localized prefix unchanged, and any other mode gets
    /// no prefix.
    /// </summary>
    public static string GetTxtFileName(int mode, DateTime stamp)
    {
        string date = stamp.ToString("yyyy_MM_dd_HH_mm", CultureInfo.InvariantCulture) + ".txt";
        return mode switch
        {
            ModeExtraHours => track.resources.Resources.Localization.Resx.ExtraHrs.Replace(" ", string.Empty) + "Eticadata_" + date,
            ModeAbsences => track.resources.Resources.Localization.Resx.Absences + "Eticadata_" + date,
            _ => "Eticadata_" + date
        };
    }

    /// <summary>
    /// This timestamp uses dashes in the date and joins hour and minute, unlike the text file's
    /// name.
    /// </summary>
    public static string GetSummaryExcelFileName(DateTime stamp)
    {
        string date = stamp.ToString("yyyy-MM-dd_HHmm", CultureInfo.InvariantCulture) + ".xlsx";
        return "Eticadata_" + date;
    }
}
