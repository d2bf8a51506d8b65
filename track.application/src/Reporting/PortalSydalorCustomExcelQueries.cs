/*
 * Builds the portal SYDALOR custom Excel report for a set of employees and a date range, returning
 * a string-based preview table and a typed export table derived from it. Build loads work
 * summaries, movements, absences and vacations for the whole period once, then filters them in
 * memory for each employee and each daily summary. It pairs that day's movements into entry/exit
 * rows and sets the fault and vacation flags. BuildExportTable then converts each preview row,
 * parsing the time strings into TimeSpan values. Card numbers come from a lookup that is built
 * once before the loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Reporting
{
    /// <summary>
    /// These aggregations are specific to the portal SYDALOR Custom Excel report.
    /// </summary>
    public static class PortalSydalorCustomExcelQueries
    {
        /// <summary>
        /// Holds both tables of one run. The export rows are converted one-for-one from the preview
        /// rows, in the same order.
        /// </summary>
        public sealed class SydalorCustomExcelResult
        {
            public DataTable Preview { get; set; } = new();
            public DataTable Export { get; set; } = new();
        }

        public static SydalorCustomExcelResult Build(ILogicContext logic, IReadOnlyList<Guid> employeeIds, DateTime startDate, DateTime endDate)
        {
            // The period runs from midnight of startDate to the end-of-day value that
            // AppConstants.GetEndDay gives for endDate.
            DateTime periodStart = startDate.Date;
            DateTime periodEnd = AppConstants.GetEndDay(endDate);
            var employees = employeeIds.ToList();

            var workResumesAggregate = logic.WorkResumeRepository.GetWorkResumeAggregate(
                employees,
                periodStart,
                periodEnd,
                false, false, false, false, false, false, false).ToList();

            // Movements, absences and vacations are fetched with one extra day on each side of the
            // period. A summary's StartOfDay to EndOfDay window can then still find records just
            // outside the calendar range. The filters applied to each day narrow the records
            // again.
            var allMovements = logic.MovementRepository.GetList(employees, periodStart.AddDays(-1), periodEnd.AddDays(1), true).OrderBy(m => m.Date).ToList();

            // A null result from the CRUD service becomes an empty list, so the later Where and
            // Any calls always have a sequence to work on.
            var allAbsences = logic.CrudService.GetByFilters<AbsenceDto>(
                new[]
                {
                    CrudFilter.In(nameof(AbsenceDto.IdEmployees), employees),
                    CrudFilter.Between(nameof(AbsenceDto.StartDate), periodStart.AddDays(-1), periodEnd.AddDays(1)),
                },
                CrudOrderBy.Ascending(nameof(AbsenceDto.StartDate)))
                ?? new List<AbsenceDto>();

            var allVacations = logic.CrudService.GetByFilters<VacationDto>(
                new[]
                {
                    CrudFilter.In(nameof(VacationDto.IdEmployees), employees),
                    CrudFilter.Between(nameof(VacationDto.StartDate), periodStart.AddDays(-1), periodEnd.AddDays(1)),
                },
                CrudOrderBy.Ascending(nameof(VacationDto.StartDate)))
                ?? new List<VacationDto>();

            var previewTable = CreatePreviewTable();
            // Every requested id gets an entry in the card lookup, possibly an empty string. The
            // lookup makes one repository call per employee.
            var employeeCards = BuildEmployeeCardLookup(logic, employees);

            foreach (var idEmployee in employees)
            {
                // Ids that have no match in the loaded employee list are skipped and produce no
                // rows.
                var employee = logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee == null)
                    continue;

                string area = employee.DepartmentName ?? string.Empty;
                employeeCards.TryGetValue(idEmployee, out string? cardNumber);

                // Summaries are matched to the employee by WorkResume.IdEmployee, so the full
                // aggregate list is scanned once for each employee.
                var resumes = workResumesAggregate
                    .Where(x => x.WorkResume.IdEmployee == idEmployee)
                    .ToList();

                foreach (var workResume in resumes)
                {
                    var justificationList = new List<string>();
                    // The flags use S and N. dayFault and holiday start as N and are only raised
                    // further down.
                    string dayFault = "N";
                    string holiday = "N";
                    string exempt = workResume.WorkResume.Isento ? "S" : "N";

                    var date = workResume.WorkResume.Date;
                    var startOfDay = workResume.WorkResume.StartOfDay;
                    var endOfDay = workResume.WorkResume.EndOfDay;

                    string scheduleName = workResume.Schedule?.Name ?? string.Empty;
                    // Schedule entry and exit are left blank when the summary carries the
                    // AppIdentifiers.idSchedules id or no schedule is loaded. Break and minimum
                    // hours are always formatted from the summary itself.
                    string scheduleEntry = workResume.WorkResume.IdSchedule != AppIdentifiers.idSchedules && workResume.Schedule != null
                        ? workResume.Schedule.EntryHour.ToString("HH:mm", CultureInfo.InvariantCulture)
                        : string.Empty;
                    string scheduleExit = workResume.WorkResume.IdSchedule != AppIdentifiers.idSchedules && workResume.Schedule != null
                        ? workResume.Schedule.ExitHour.ToString("HH:mm", CultureInfo.InvariantCulture)
                        : string.Empty;
                    string scheduleBreak = workResume.WorkResume.ExpectedBreakHours.ToString("HH:mm", CultureInfo.InvariantCulture);
                    string scheduleHours = workResume.WorkResume.MinWorkHours.ToString("HH:mm", CultureInfo.InvariantCulture);

                    // Only movements inside the summary's own StartOfDay to EndOfDay window count.
                    // They are sorted by time so that they can be paired.
                    var dayMovements = allMovements
                        .Where(m => m.IdEmployee == workResume.WorkResume.IdEmployee && m.Date >= startOfDay && m.Date <= endOfDay)
                        .OrderBy(m => m.Date)
                        .ToList();

                    // A day with no movements produces no row at all, so the absence and vacation
                    // flags are only worked out for days with at least one movement.
                    if (dayMovements.Count > 0)
                    {
                        // An absence is attached to the day only when both its start and its end
                        // lie inside the day window. An absence that runs past EndOfDay is not
                        // matched.
                        var absences = allAbsences
                            .Where(a => a.IdEmployees == workResume.WorkResume.IdEmployee && a.StartDate >= startOfDay && a.StartDate <= endOfDay && a.EndDate >= startOfDay && a.EndDate <= endOfDay)
                            .ToList();

                        if (absences.Count > 0)
                        {
                            // The fault flag becomes S only when none of the day's absences has a
                            // reason that IsSystemFault accepts. One such reason keeps the flag at
                            // N. A reason id that is not found adds an empty string to the
                            // justification list.
                            bool hasSystemFaultReason = false;
                            foreach (var absence in absences)
                            {
                                var reason = logic.AuxiliarTables.Reasons?.FirstOrDefault(r => r.IdReasons == absence.Reason)?.Name ?? string.Empty;
                                justificationList.Add(reason);

                                if (DomainLogicHelper.IsSystemFault(absence.Reason, false))
                                    hasSystemFaultReason = true;
                            }

                            if (!hasSystemFaultReason)
                                dayFault = "S";
                        }

                        // A vacation that starts on the summary's calendar date marks the day as
                        // both a fault and a vacation. This overrides the result from the
                        // absences.
                        if (allVacations.Any(v => v.IdEmployees == workResume.WorkResume.IdEmployee && v.StartDate >= date.Date && v.StartDate <= AppConstants.GetEndDay(date)))
                        {
                            dayFault = "S";
                            holiday = "S";
                        }

                        // Movements are paired in order: 0 with 1, 2 with 3, and so on. Five
                        // movements at 08:00, 12:00, 13:00, 17:00 and 18:30 give the rows
                        // 08:00–12:00, 13:00–17:00 and 18:30 with an empty exit. Each row of the
                        // same day repeats the same employee, justification, flag and schedule
                        // values.
                        for (int i = 0; i < dayMovements.Count; i += 2)
                        {
                            string entry = dayMovements[i].Date.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                            string exit = i + 1 < dayMovements.Count
                                ? dayMovements[i + 1].Date.ToString("HH:mm:ss", CultureInfo.InvariantCulture)
                                : string.Empty;

                            // The values are positional and must follow the column order in
                            // CreatePreviewTable. The acronym cell is always empty.
                            previewTable.Rows.Add(
                                employee.Number,
                                cardNumber,
                                employee.Name,
                                area,
                                string.Empty,
                                date,
                                entry,
                                exit,
                                string.Join(", ", justificationList),
                                dayFault,
                                holiday,
                                exempt,
                                scheduleName,
                                scheduleEntry,
                                scheduleExit,
                                scheduleBreak,
                                scheduleHours);
                        }
                    }
                }
            }

            var exportTable = BuildExportTable(previewTable);

            return new SydalorCustomExcelResult()
            {
                Preview = previewTable,
                Export = exportTable,
            };
        }

        /// <summary>
        /// Times are kept as strings here so that a missing exit or schedule time can be an empty
        /// string. BuildExportTable later turns these into TimeSpan or DBNull.
        /// </summary>
        private static DataTable CreatePreviewTable()
        {
            return new DataTable()
            {
                Columns =
                {
                    { "number", typeof(int)},
                    { "card", typeof(string)},
                    { "name", typeof(string)},
                    { "area", typeof(string)},
                    { "acronym", typeof(string)},
                    { "date", typeof(DateTime)},
                    { "entry", typeof(string)},
                    { "exit", typeof(string)},
                    { "justification", typeof(string)},
                    { "fr", typeof(string)},
                    { "vacations", typeof(string)},
                    { "proc", typeof(string)},
                    { "schedule", typeof(string)},
                    { "scheduleEntry", typeof(string)},
                    { "scheduleExit", typeof(string)},
                    { "scheduleBreak", typeof(string)},
                    { "scheduleHours", typeof(string)}
                }
            };
        }

        /// <summary>
        /// The column order must match the argument order of dt.Rows.Add below, because the rows
        /// are filled by position.
        /// </summary>
        private static DataTable BuildExportTable(DataTable preview)
        {
            var dt = new DataTable();
            dt.Columns.Add("MEC", typeof(int));
            dt.Columns.Add("Cartão", typeof(string));
            dt.Columns.Add("Nome", typeof(string));
            dt.Columns.Add("Área", typeof(string));
            dt.Columns.Add("Acrónimo", typeof(string));
            dt.Columns.Add("Data", typeof(DateTime));
            dt.Columns.Add("Entrada", typeof(TimeSpan));
            dt.Columns.Add("Saída", typeof(TimeSpan));
            dt.Columns.Add("Total", typeof(TimeSpan));
            dt.Columns.Add("Tempo fora", typeof(TimeSpan));
            dt.Columns.Add("Atraso", typeof(TimeSpan));
            dt.Columns.Add("Total Horas Faltas", typeof(TimeSpan));
            dt.Columns.Add("Total Horas Extras", typeof(TimeSpan));
            dt.Columns.Add("Saldo Horas Extras", typeof(TimeSpan));
            dt.Columns.Add("Saldo Horas Faltas", typeof(TimeSpan));
            dt.Columns.Add("JUSTIFICAÇÃO", typeof(string));
            dt.Columns.Add("FR", typeof(string));
            dt.Columns.Add("FÉRIAS", typeof(string));
            dt.Columns.Add("PROC", typeof(string));
            dt.Columns.Add("TURNO", typeof(string));
            dt.Columns.Add("ENTRADA ", typeof(TimeSpan));
            dt.Columns.Add("SAIDA ", typeof(TimeSpan));
            dt.Columns.Add("ALMOÇO", typeof(TimeSpan));
            dt.Columns.Add("HORAS_DIA", typeof(TimeSpan));

            foreach (DataRow row in preview.Rows)
            {
                // An empty string becomes DBNull in the export. A non-empty value is parsed by
                // Conversions.GetTimeSpan. For example, "08:00:00" becomes an eight-hour TimeSpan.
                TimeSpan? entry = !string.IsNullOrEmpty(row["entry"].ToString()) ? Conversions.GetTimeSpan(row["entry"]) : null;
                TimeSpan? exit = !string.IsNullOrEmpty(row["exit"].ToString()) ? Conversions.GetTimeSpan(row["exit"]) : null;
                TimeSpan? scheduleEntry = !string.IsNullOrEmpty(row["scheduleEntry"].ToString()) ? Conversions.GetTimeSpan(row["scheduleEntry"]) : null;
                TimeSpan? scheduleExit = !string.IsNullOrEmpty(row["scheduleExit"].ToString()) ? Conversions.GetTimeSpan(row["scheduleExit"]) : null;
                TimeSpan? scheduleBreak = !string.IsNullOrEmpty(row["scheduleBreak"].ToString()) ? Conversions.GetTimeSpan(row["scheduleBreak"]) : null;
                TimeSpan? scheduleHours = !string.IsNullOrEmpty(row["scheduleHours"].ToString()) ? Conversions.GetTimeSpan(row["scheduleHours"]) : null;

                // The seven total, delay and balance columns are always written as TimeSpan.Zero.
                dt.Rows.Add(
                    Convert.ToInt32(row["number"], CultureInfo.InvariantCulture),
                    row["card"].ToString(),
                    row["name"].ToString(),
                    row["area"].ToString(),
                    row["acronym"].ToString(),
                    Convert.ToDateTime(row["date"], CultureInfo.InvariantCulture),
                    entry ?? (object)DBNull.Value,
                    exit ?? (object)DBNull.Value,
                    TimeSpan.Zero,
                    TimeSpan.Zero,
                    TimeSpan.Zero,
                    TimeSpan.Zero,
                    TimeSpan.Zero,
                    TimeSpan.Zero,
                    TimeSpan.Zero,
                    row["justification"].ToString(),
                    row["fr"].ToString(),
                    row["vacations"].ToString(),
                    row["proc"].ToString(),
                    row["schedule"].ToString(),
                    scheduleEntry ?? (object)DBNull.Value,
                    scheduleExit ?? (object)DBNull.Value,
                    scheduleBreak ?? (object)DBNull.Value,
                    scheduleHours ?? (object)DBNull.Value);
            }

            return dt;
        }

        /// <summary>
        /// Uses the first active card, falls back to the first card of any state, and uses "0" when
        /// the employee has no cards. "0" is then stored as an empty string, so an employee whose
        /// card number is literally "0" also gets an empty value.
        /// </summary>
        private static Dictionary<Guid, string> BuildEmployeeCardLookup(ILogicContext logic, IReadOnlyList<Guid> employeeIds)
        {
            var result = new Dictionary<Guid, string>();
            foreach (var idEmployee in employeeIds)
            {
                var cards = logic.BiometricRepository.GetRfidCardDtoByEmployee(idEmployee);
                string? cardNumber = cards.FirstOrDefault(c => c.Active)?.Number ?? cards.FirstOrDefault()?.Number ?? "0";
                result[idEmployee] = cardNumber == "0" ? string.Empty : cardNumber;
            }
            return result;
        }
    }
}
