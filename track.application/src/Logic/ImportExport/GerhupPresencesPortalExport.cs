/*
 * Builds rows for the S02_002 monthly presences workbook from two sources and writes them to xlsx
 * bytes. BuildRows first walks the work-resume records of all requested employees and, on each
 * non-holiday day with a schedule row, reports each work or extra-hours entry before the scheduled
 * start and each exit after the scheduled end as a time span. It then adds, employee by employee,
 * the absences whose reason counts as presence. CreatePresenceRow and NormalizeScheduleTime serve
 * the first pass, and BuildWorkbookBytes lays the finished rows out in a fixed column order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using ClosedXML.Excel;

namespace track.application.Logic.ImportExport;

/// <summary>Exportação mensal GeRHuP (S02_002 Presenças v1.0) — horas fora do horário e ausências que contam como presença.</summary>
public static class GerhupPresencesPortalExport
{
    /// <summary>
    /// One output line; all values are preformatted text defaulting to empty and map by position to
    /// the columns of BuildWorkbookBytes, and Hours is never filled here.
    /// </summary>
    public sealed class Row
    {
        public string ProfessionalSituation { get; init; } = string.Empty;
        public string BeginDate { get; init; } = string.Empty;
        public string EndDate { get; init; } = string.Empty;
        public string Code { get; init; } = string.Empty;
        public string Hours { get; init; } = string.Empty;
        public string BeginTime { get; init; } = string.Empty;
        public string EndTime { get; init; } = string.Empty;
        public string Compensation { get; init; } = string.Empty;
        public string Fundament { get; init; } = string.Empty;
        public string Name { get; init; } = string.Empty;
        public string Comments { get; init; } = string.Empty;
    }

    /// <summary>
    /// Rows come out in two blocks: all schedule-overrun spans in the order the work-resume query
    /// returns them, then presence-counting absences grouped in the order of employeeIdsOrdered.
    /// </summary>
    public static List<Row> BuildRows(
        ILogicContext logic,
        IReadOnlyList<Guid> employeeIdsOrdered,
        DateTime startDate,
        DateTime endInclusive)
    {
        var rows = new List<Row>();
        if (employeeIdsOrdered.Count == 0)
        {
            return rows;
        }

        var empList = employeeIdsOrdered.ToList();
        // The range runs from the start of startDate to whatever AppConstants.GetEndDay returns
        // for endInclusive; a null result is treated as no records.
        var aggs = logic.WorkResumeRepository.GetWorkResumeAggregate(
            empList,
            startDate.Date,
            AppConstants.GetEndDay(endInclusive)) ?? [];

        foreach (WorkResumeAggregateDto wr in aggs)
        {
            DateTime refDay = wr.WorkResume.Date;
            string dateStr = refDay.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            // The code comes from the work resume's ValidationObs and is zero-padded to four
            // characters, so "12" becomes "0012" and null becomes "0000".
            string code = wr.WorkResume.ValidationObs ?? string.Empty;
            while (code.Length < 4)
            {
                code = "0" + code;
            }

            string compensation = wr.WorkResume.Compensation ?? string.Empty;
            string fundament = wr.WorkResume.Fundament ?? string.Empty;
            bool isHoliday = wr.WorkResume.IsHoliday;

            // GetMovimentsFromDate returns the day's movements and fills movTable through ref;
            // only its first row is read below, for the scheduled entry and exit and the tolerance
            // times.
            var movTable = new DataTable();
            List<MovementDto>? movs = logic.Core.GetMovimentsFromDate(
                refDay,
                wr.WorkResume.IdEmployee.ToString(),
                needCheckSchedule: true,
                DateTime.Now,
                DateTime.Now,
                DateTime.Now,
                startPreviousDay: false,
                ref movTable);

            // Days without a schedule row, and holidays, produce no spans in this pass.
            if (movTable.Rows.Count > 0 && !isHoliday)
            {
                DateTime scheduleEntrySource = NormalizeScheduleTime(Convert.ToDateTime(movTable.Rows[0]["entryHour"], CultureInfo.InvariantCulture), refDay);
                DateTime scheduleExitSource = NormalizeScheduleTime(Convert.ToDateTime(movTable.Rows[0]["exitHour"], CultureInfo.InvariantCulture), refDay);
                DateTime entempoTarefa = scheduleEntrySource;
                DateTime sortempoTarefa = scheduleExitSource;
                // With the tolerance parameter on, the thresholds move outward by the tolerance
                // durations, read as time of day: entry 09:00 with tolerance 00:15 gives 08:45, so
                // an entry at 08:50 is not reported while one at 08:30 is reported as 08:30 to
                // 09:00, ending at the scheduled time, not the threshold.
                if (logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod)
                {
                    DateTime entranceTolerează = Convert.ToDateTime(movTable.Rows[0]["startEntryHour"], CultureInfo.InvariantCulture);
                    DateTime exitTolerează = Convert.ToDateTime(movTable.Rows[0]["stopExitHour"], CultureInfo.InvariantCulture);
                    entempoTarefa = entempoTarefa.AddHours(-entranceTolerează.Hour).AddMinutes(-entranceTolerează.Minute).AddSeconds(-entranceTolerează.Second);
                    sortempoTarefa = sortempoTarefa.AddHours(exitTolerează.Hour).AddMinutes(exitTolerează.Minute).AddSeconds(exitTolerează.Second);
                }

                // Pins both thresholds back onto refDay, keeping only hour, minute and second of
                // the shifted values.
                entempoTarefa = new DateTime(refDay.Year, refDay.Month, refDay.Day, entempoTarefa.Hour, entempoTarefa.Minute, entempoTarefa.Second);
                sortempoTarefa = new DateTime(refDay.Year, refDay.Month, refDay.Day, sortempoTarefa.Hour, sortempoTarefa.Minute, sortempoTarefa.Second);

                if (movs != null)
                {
                    foreach (MovementDto m in movs)
                    {
                        DateTime actualMoment = m.Date;
                        // Each qualifying movement yields its own row, so two early entries on one
                        // day give two spans that both end at the scheduled entry.
                        if (m.MovimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours || m.MovimentType == AppIdentifiers.idMovimentsTypeEntryWork)
                        {
                            if (actualMoment < entempoTarefa)
                            {
                                string beginTime = actualMoment.ToString("HH:mm", CultureInfo.InvariantCulture);
                                string endTime = scheduleEntrySource.ToString("HH:mm", CultureInfo.InvariantCulture);
                                // A span that is zero minutes long in HH:mm form is skipped.
                                if (beginTime == endTime)
                                {
                                    continue;
                                }

                                rows.Add(CreatePresenceRow(wr, dateStr, code, compensation, fundament, beginTime, endTime));
                            }
                        }
                        else if (m.MovimentType == AppIdentifiers.idMovimentsTypeExitExtraHours || m.MovimentType == AppIdentifiers.idMovimentsTypeExitWork)
                        {
                            // Late exits run from the scheduled exit to the actual exit: schedule
                            // end 17:00 and an exit at 18:20 give 17:00 to 18:20.
                            if (actualMoment > sortempoTarefa)
                            {
                                string beginTime = scheduleExitSource.ToString("HH:mm", CultureInfo.InvariantCulture);
                                string endTime = actualMoment.ToString("HH:mm", CultureInfo.InvariantCulture);
                                if (beginTime != endTime)
                                {
                                    rows.Add(CreatePresenceRow(wr, dateStr, code, compensation, fundament, beginTime, endTime));
                                }
                            }
                        }
                    }
                }
            }
        }

        foreach (Guid empId in employeeIdsOrdered)
        {
            var oneEmployee = new List<Guid> { empId };
            // Two extra arguments, null and 0, are passed here beyond those the absences export
            // uses.
            var absences = logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                oneEmployee,
                startDate,
                endInclusive,
                null,
                0);

            if (absences == null)
            {
                continue;
            }

            // Employees are looked up in the enabled list, or the full list when that is null; ids
            // not found are skipped, as are those whose absence query returned null.
            EmployeeDto? emp = (logic.EmployeeDetails.EmployeeEnabledList ?? logic.EmployeeDetails.EmployeeList ?? Enumerable.Empty<EmployeeAggregateDto>())
                .FirstOrDefault(e => e.IdEmployees == empId)?.Employee;
            if (emp == null)
            {
                continue;
            }

            foreach (var abs in absences)
            {
                // Keeps only absences with a reason that counts as presence; absences with no
                // reason go only to the absences export.
                if (abs.Reason == null || abs.Reason.CountAsPresence == 0)
                {
                    continue;
                }

                int hours = abs.Hours;
                int minutes = abs.Minutes;
                var sd = abs.StartDate;
                var ed = abs.EndDate;
                string beginDate = sd.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                string endDate = ed.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);

                string beginTime = sd.ToString("HH:mm", CultureInfo.InvariantCulture);
                string endTime = ed.ToString("HH:mm", CultureInfo.InvariantCulture);
                // Only 6 or 7 whole hours blank the times here, a narrower whole-day rule than the
                // absences export, which also accepts 8 hours and several time patterns.
                if ((hours == 6 || hours == 7) && minutes == 0)
                {
                    beginTime = string.Empty;
                    endTime = string.Empty;
                }

                string code = abs.ReasonCode ?? string.Empty;
                while (code.Length < 4)
                {
                    code = "0" + code;
                }

                // A row is written when the times were blanked or differ, so an absence that is
                // not 6 or 7 whole hours and starts and ends at the same HH:mm is dropped.
                if ((beginTime == string.Empty && endTime == string.Empty) || beginTime != endTime)
                {
                    rows.Add(new Row
                    {
                        ProfessionalSituation = emp.NumberProfessionalSituationDecrypt ?? string.Empty,
                        BeginDate = beginDate,
                        EndDate = endDate,
                        Code = code,
                        Hours = string.Empty,
                        BeginTime = beginTime,
                        EndTime = endTime,
                        Compensation = string.Empty,
                        Fundament = string.Empty,
                        Name = emp.Name ?? string.Empty,
                        Comments = abs.Justify ?? string.Empty,
                    });
                }
            }
        }

        return rows;
    }

    /// <summary>
    /// Builds a single-day span row: begin and end date are both the work-resume day, the employee
    /// comes from the aggregate, and Comments stays empty.
    /// </summary>
    private static Row CreatePresenceRow(WorkResumeAggregateDto workResume, string dateStr, string code, string compensation, string fundament, string beginTime, string endTime)
    {
        return new Row
        {
            ProfessionalSituation = workResume.Employee.NumberProfessionalSituationDecrypt ?? string.Empty,
            BeginDate = dateStr,
            EndDate = dateStr,
            Code = code,
            Hours = string.Empty,
            BeginTime = beginTime,
            EndTime = endTime,
            Compensation = compensation,
            Fundament = fundament,
            Name = workResume.Employee.Name ?? string.Empty,
            Comments = string.Empty,
        };
    }

    /// <summary>
    /// Keeps the time of day from timePart and the date from day, dropping milliseconds; a value
    /// holding 08:30 on any date becomes 08:30 on day.
    /// </summary>
    private static DateTime NormalizeScheduleTime(DateTime timePart, DateTime day) =>
        new DateTime(day.Year, day.Month, day.Day, timePart.Hour, timePart.Minute, timePart.Second);

    /// <summary>
    /// Same layout as the absences workbook except that the eighth and ninth columns hold
    /// compensation type and fundament; Name and Comments are appended only when includeExtraFields
    /// is set, and each row's positional values must follow the column order.
    /// </summary>
    public static byte[] BuildWorkbookBytes(IReadOnlyList<Row> rows, bool includeExtraFields)
    {
        var dt = new DataTable();
        dt.Columns.Add("Sit.Prof", typeof(string));
        dt.Columns.Add("Início", typeof(string));
        dt.Columns.Add("Real", typeof(string));
        dt.Columns.Add("GeRHuP", typeof(string));
        dt.Columns.Add("Hora de ausência", typeof(string));
        dt.Columns.Add("Inicio", typeof(string));
        dt.Columns.Add("Fim", typeof(string));
        dt.Columns.Add("Tipo compensação", typeof(string));
        dt.Columns.Add("Fundamento", typeof(string));
        if (includeExtraFields)
        {
            dt.Columns.Add("Nome", typeof(string));
            dt.Columns.Add("Justificação", typeof(string));
        }

        foreach (var r in rows)
        {
            if (includeExtraFields)
            {
                dt.Rows.Add(r.ProfessionalSituation, r.BeginDate, r.EndDate, r.Code, r.Hours, r.BeginTime, r.EndTime, r.Compensation, r.Fundament, r.Name, r.Comments);
            }
            else
            {
                dt.Rows.Add(r.ProfessionalSituation, r.BeginDate, r.EndDate, r.Code, r.Hours, r.BeginTime, r.EndTime, r.Compensation, r.Fundament);
            }
        }

        using var wb = new XLWorkbook();
        wb.Worksheets.Add(dt, "S02_002_Presencas_v1.0_TP");
        wb.Worksheet(1).Columns().AdjustToContents();

        // Saved to memory and copied out, so the returned bytes outlive the disposed stream and
        // workbook.
        using var stream = new MemoryStream();
        wb.SaveAs(stream);
        return stream.ToArray();
    }

    public static string GetWorkbookFileName() => "S02_002_Presencas_v1.0_TP.xlsx";
}
