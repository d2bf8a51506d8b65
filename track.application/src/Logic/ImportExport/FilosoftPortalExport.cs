/*
 * Builds one flat table of string columns from three sources (extra hours, absences and vacations)
 * for a set of employees and an inclusive date range. It can also copy that table under display
 * headers and write it into a one-sheet ClosedXML workbook. BuildExport creates the empty table
 * and calls AppendEmployee for each id. AppendEmployee uses the filter mode to choose which
 * appenders run, and every appender adds rows to that same shared table. Vacations are clipped to
 * the range and expanded into one row per payable weekday by ExpandVacationDays. Each appender
 * logs and swallows its own exceptions, so one failing source drops only its remaining rows and
 * the other sources still run.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Filosoft portal export — merges extra hours, absences, and vacations into one flat table.
    /// </summary>
    public sealed class FilosoftPortalExport
    {
        private readonly ILogicContext _logic;

        public FilosoftPortalExport(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Rows come out grouped by employee in the order of employeeIds, and within an employee as
        /// extra hours, then absences, then vacations. An empty id sequence gives an empty table
        /// and an empty row list.
        /// </summary>
        public (DataTable MergedTable, List<FilosoftExportGridRow> GridRows) BuildExport(
            IEnumerable<Guid> employeeIds,
            DateTime startDate,
            DateTime endInclusive,
            int filterMode)
        {
            DataTable merged = CreateEmptyResultTable();

            foreach (Guid id in employeeIds)
            {
                AppendEmployee(id, startDate, endInclusive, filterMode, merged);
            }

            // The grid rows are built from the finished table, so they always reflect every
            // appended row.
            List<FilosoftExportGridRow> rows = FilosoftExportGridRow.FromDataTable(merged);
            return (merged, rows);
        }

        private void AppendEmployee(Guid id, DateTime startDate, DateTime endInclusive, int filterMode, DataTable merged)
        {
            // An id that is not in the cached employee list adds no rows and raises no error.
            EmployeeDto? employeeDto = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employeeDto == null)
            {
                return;
            }

            // All switches on every branch below. A mode value that matches none of the checks
            // adds nothing for this employee.
            bool all = filterMode == (int)ExportImportFilterMode.All;
            List<Guid> idList = new List<Guid> { id };

            if (filterMode == (int)ExportImportFilterMode.ExtraHours || all)
            {
                AppendExtraHours(employeeDto, idList, startDate, endInclusive, merged);
            }

            if (filterMode == (int)ExportImportFilterMode.Absences || all)
            {
                AppendAbsences(employeeDto, idList, startDate, endInclusive, merged);
            }

            if (filterMode == (int)ExportImportFilterMode.Vacations || all)
            {
                AppendVacations(employeeDto, id, startDate, endInclusive, merged);
            }
        }

        private void AppendExtraHours(
            EmployeeDto employeeDto,
            List<Guid> idList,
            DateTime startDate,
            DateTime endInclusive,
            DataTable merged)
        {
            try
            {
                // Both date bounds are passed to Between. The result is sorted by date so rows are
                // written in ascending day order.
                var extraHours = _logic.CrudService.GetByFilters<ExtraHourDto>(new[]
                        {
                            CrudFilter.In(nameof(ExtraHourDto.IdEmployees), idList),
                            CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endInclusive)
                        })
                    .OrderBy(x => x.Date)
                    .ToList();

                if (extraHours == null || extraHours.Count <= 0)
                {
                    return;
                }

                // The threshold is applied to each record on its own, not to the employee's total
                // for the range.
                int minToSkip = _logic.Core.GetMinExtraHoursToExport(employeeDto);

                foreach (ExtraHourDto extraHour in extraHours)
                {
                    // With no threshold, the decimal is written as invariant text with a dot, for
                    // example "2.5". Only the threshold path below reformats it to two decimals.
                    string quantity = extraHour.Quantity.ToString(CultureInfo.InvariantCulture);
                    string number = PadEmployeeNumber(employeeDto);

                    if (minToSkip > 0)
                    {
                        try
                        {
                            // A record below the threshold is dropped. For example, with minToSkip
                            // 2, a quantity of 1.5 is skipped, while 3.5 leaves 1.5 and is written
                            // as "1.50".
                            if (minToSkip > extraHour.Quantity)
                            {
                                continue;
                            }

                            decimal quantitySubtracted = extraHour.Quantity - minToSkip;
                            // A record exactly equal to the threshold leaves zero and is also
                            // dropped.
                            if (quantitySubtracted > decimal.Zero)
                            {
                                quantity = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", quantitySubtracted);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // If the threshold step throws, the row is still written with the
                            // unreduced quantity.
                            AppLog.Log.Error("FilosoftPortalExport extra hours threshold", ex);
                        }
                    }

                    // The code is left-padded so single- or two-digit type codes fill three
                    // characters.
                    string code = _logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                    code = PadCode(code);

                    DataRow row = merged.NewRow();
                    row["number"] = number;
                    // Every row gets type F and unit H. Here allowanceAbsence is A, while absence
                    // and vacation rows use F.
                    row["type"] = "F";
                    row["allowanceAbsence"] = "A";
                    row["code"] = code;
                    row["quantity"] = quantity;
                    row["unity"] = "H";
                    // An extra-hour record covers one day, so its date is written as both the
                    // start and the end, as day/month/year.
                    row["startDate"] = extraHour.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    row["endDate"] = extraHour.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    merged.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("FilosoftPortalExport extra hours", ex);
            }
        }

        private void AppendAbsences(
            EmployeeDto employeeDto,
            List<Guid> idList,
            DateTime startDate,
            DateTime endInclusive,
            DataTable merged)
        {
            try
            {
                // A null result returns without rows, and an empty list simply adds none.
                List<AbsenceWithReasonDto> absences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                    idList,
                    startDate,
                    endInclusive,
                    null,
                    0,
                    (int)DayType.Workday,
                    true);

                if (absences == null)
                {
                    return;
                }

                foreach (AbsenceWithReasonDto absence in absences)
                {
                    string number = PadEmployeeNumber(employeeDto);
                    TimeSpan ts = new TimeSpan(absence.Hours, absence.Minutes, 0);
                    double hours = ts.TotalHours;
                    // A missing reason code becomes an empty string, which padding turns into
                    // "000".
                    string reasonCode = PadCode(absence.ReasonCode ?? string.Empty);

                    DataRow row = merged.NewRow();
                    row["number"] = number;
                    row["type"] = "F";
                    row["allowanceAbsence"] = "F";
                    row["code"] = reasonCode;
                    row["quantity"] = hours.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                    row["unity"] = "H";
                    row["startDate"] = absence.StartDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    row["endDate"] = absence.EndDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    merged.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("FilosoftPortalExport absences", ex);
            }
        }

        private void AppendVacations(
            EmployeeDto employeeDto,
            Guid id,
            DateTime filterStart,
            DateTime filterEnd,
            DataTable merged)
        {
            try
            {
                // The export range is not passed to this call. The loop below decides which
                // vacations overlap the range and which part of each to expand.
                List<VacationDto> vacations = _logic.VacationRepository.GetVacationListDto(
                    new List<Guid> { id },
                    null,
                    null,
                    (int)VacationType.Recurrent);

                if (vacations == null || vacations.Count == 0)
                {
                    return;
                }

                DateTime filterEndDate = filterEnd.Date;

                foreach (VacationDto vac in vacations)
                {
                    DateTime startVac = vac.StartDate;
                    DateTime endVac = vac.EndDate;

                    // First case: the vacation starts inside the range, so it is expanded from its
                    // own start. ExpandVacationDays stops it at the range end or the vacation end,
                    // whichever comes first.
                    if (startVac.Date >= filterStart.Date && startVac.Date <= filterEndDate)
                    {
                        ExpandVacationDays(employeeDto, vac, startVac, endVac, filterStart, filterEnd, merged);
                        continue;
                    }

                    // Second case: the vacation started before the range and ends inside it. The
                    // start is moved forward one day at a time to the range's first date because
                    // ExpandVacationDays writes nothing when its start is before filterStart.
                    // AddDays keeps the vacation's time of day, which the last-day calculation
                    // depends on.
                    if (endVac.Date >= filterStart.Date && endVac.Date <= filterEndDate)
                    {
                        DateTime lastStart = startVac;
                        while (filterStart.Date > lastStart.Date)
                        {
                            lastStart = lastStart.AddDays(1);
                        }

                        ExpandVacationDays(employeeDto, vac, lastStart, endVac, filterStart, filterEnd, merged);
                        continue;
                    }

                    // Third case: the range lies strictly inside the vacation, so the start is
                    // advanced in the same way and the loop stops at the range end. A vacation
                    // that fits none of the three cases adds no rows.
                    if (filterStart.Date > startVac.Date && filterStart.Date < endVac.Date &&
                        filterEndDate < endVac.Date && filterEndDate > startVac.Date)
                    {
                        DateTime midStart = startVac;
                        while (filterStart.Date > midStart.Date)
                        {
                            midStart = midStart.AddDays(1);
                        }

                        ExpandVacationDays(employeeDto, vac, midStart, endVac, filterStart, filterEnd, merged);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("FilosoftPortalExport vacations", ex);
            }
        }

        private void ExpandVacationDays(
            EmployeeDto employeeDto,
            VacationDto vac,
            DateTime startVacationsDate,
            DateTime endVacationsDate,
            DateTime filterStart,
            DateTime filterEnd,
            DataTable merged)
        {
            // Schedules are loaded from one day before to one day after the expanded span and are
            // looked up below by calendar date.
            var schedules = _logic.Core.GetSchedulesDictionary(
                employeeDto.IdEmployees,
                startVacationsDate.Date.AddDays(-1),
                AppConstants.GetEndDay(endVacationsDate.AddDays(1)));

            DateTime filterEndDate = filterEnd.Date;
            DateTime current = startVacationsDate;

            // The loop runs from the given start while it stays inside the range and no later than
            // the vacation end. A start before filterStart makes it write nothing at all.
            while (current.Date >= filterStart.Date && current.Date <= filterEndDate && current.Date <= endVacationsDate.Date)
            {
                // Unless VacationsWithoutSchedule is set, a day with no schedule entry, or one
                // whose entry says the employee has no schedule, is skipped.
                if (!_logic.Parameters.ParametersDto.VacationsWithoutSchedule &&
                    (!schedules.ContainsKey(current.Date) || !schedules[current.Date].EmployeeHasSchedule))
                {
                    current = current.AddDays(1);
                    continue;
                }

                // Holidays and then Saturdays and Sundays are skipped whatever the schedule says.
                if (_logic.Core.VerifyHolidays(current, employeeDto.IdEmployees))
                {
                    current = current.AddDays(1);
                    continue;
                }

                if (current.DayOfWeek == DayOfWeek.Saturday || current.DayOfWeek == DayOfWeek.Sunday)
                {
                    current = current.AddDays(1);
                    continue;
                }

                string number = PadEmployeeNumber(employeeDto);
                string vacationsCode = PadCode(_logic.Parameters.ParametersDto.VacationsCode ?? string.Empty);

                // The time of day of MinWorkHours is read as a duration, so 08:00 means 8 hours. A
                // day without a schedule entry falls back to midnight and gives 0 hours.
                DateTime minWorkHours = schedules.ContainsKey(current.Date)
                    ? schedules[current.Date].MinWorkHours
                    : DateTime.Now.Date;
                TimeSpan ts = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
                double hours = ts.TotalHours;

                // A vacation with NumberDays below 1 is treated as a half day, so 8 hours becomes
                // 4.
                if (Conversions.GetDouble(vac.NumberDays.ToString(CultureInfo.InvariantCulture), 0) < 1)
                {
                    hours = hours / 2;
                }

                // On the vacation's last day, if the running date carries a time, the hours become
                // the end time minus that time, replacing any halving. For example, a start at
                // 09:00 and an end at 13:00 give 4 hours.
                if (current.Date == endVacationsDate.Date && current.Hour > 0)
                {
                    TimeSpan toSubtract = new TimeSpan(current.Hour, current.Minute, current.Second);
                    TimeSpan endTs = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second);
                    ts = endTs - toSubtract;
                    hours = ts.TotalHours;
                }

                DataRow row = merged.NewRow();
                row["number"] = number;
                row["type"] = "F";
                row["allowanceAbsence"] = "F";
                row["code"] = vacationsCode;
                row["quantity"] = hours.ToString(CultureInfo.InvariantCulture).Replace('.', ',');
                row["unity"] = "H";
                // Each day's row carries the whole vacation's start and end dates rather than that
                // day's date, so a multi-day vacation produces several rows with identical dates.
                row["startDate"] = vac.StartDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                row["endDate"] = vac.EndDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                merged.Rows.Add(row);

                current = current.AddDays(1);
            }
        }

        /// <summary>
        /// Employee number left-padded with "0" to at least 5 digits.
        /// </summary>
        private static string PadEmployeeNumber(EmployeeDto employeeDto)
        {
            // A blank or whitespace-only RhEmployeeNumber falls back to Number. Longer values are
            // kept whole, and for example "42" becomes "00042".
            string number = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (number.Length == 0)
            {
                number = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
            }

            while (number.Length < 5)
            {
                number = "0" + number;
            }

            return number;
        }

        /// <summary>
        /// Filosoft cod. abono / falta: at least 3 digits, left-padded with "0" (e.g. 3 → "003", 30 → "030").
        /// </summary>
        private static string PadCode(string code)
        {
            // Codes of three or more characters are returned unchanged.
            while (code.Length < 3)
            {
                code = "0" + code;
            }

            return code;
        }

        /// <summary>
        /// Every column is a string, so all formatting is fixed when a row is added. These names
        /// are the keys that the appenders and BuildLocalizedExportTable use.
        /// </summary>
        private static DataTable CreateEmptyResultTable()
        {
            return new DataTable
            {
                Columns =
                {
                    { "number", typeof(string) },
                    { "type", typeof(string) },
                    { "allowanceAbsence", typeof(string) },
                    { "code", typeof(string) },
                    { "quantity", typeof(string) },
                    { "unity", typeof(string) },
                    { "startDate", typeof(string) },
                    { "endDate", typeof(string) }
                }
            };
        }

        /// <summary>
        /// Builds the UI grid table with the same column names as export Excel.
        /// </summary>
        public static DataTable BuildLocalizedExportTable(DataTable? raw)
        {
            // The headers are in the same order as the raw columns, because values are copied into
            // them by position.
            DataTable localized = new DataTable();
            localized.Columns.Add("Numero do Funcionário", typeof(string));
            localized.Columns.Add("Tipo do Funcionário", typeof(string));
            localized.Columns.Add("Abono / Falta", typeof(string));
            localized.Columns.Add("Cod. Abono / Falta", typeof(string));
            localized.Columns.Add("Quantidade", typeof(string));
            localized.Columns.Add("Unidade", typeof(string));
            localized.Columns.Add("Data Inicio", typeof(string));
            localized.Columns.Add("Data Fim", typeof(string));

            // A null or empty input still returns the header-only table, so the grid and the sheet
            // keep their columns.
            if (raw == null || raw.Rows.Count == 0)
            {
                return localized;
            }

            foreach (DataRow r in raw.Rows)
            {
                // DBNull cells become empty strings through ToString.
                localized.Rows.Add(
                    r["number"]?.ToString() ?? string.Empty,
                    r["type"]?.ToString() ?? string.Empty,
                    r["allowanceAbsence"]?.ToString() ?? string.Empty,
                    r["code"]?.ToString() ?? string.Empty,
                    r["quantity"]?.ToString() ?? string.Empty,
                    r["unity"]?.ToString() ?? string.Empty,
                    r["startDate"]?.ToString() ?? string.Empty,
                    r["endDate"]?.ToString() ?? string.Empty);
            }

            return localized;
        }

        /// <summary>
        /// Single worksheet named "Filosoft".
        /// </summary>
        public static byte[] BuildExcelBytes(DataTable localizedTable)
        {
            using XLWorkbook workbook = new XLWorkbook();
            IXLWorksheet sheet = workbook.Worksheets.Add("Filosoft");
            // InsertTable at A1 writes the column names as the header row with the data rows
            // beneath it, forming a worksheet table.
            sheet.Cell(1, 1).InsertTable(localizedTable);

            using MemoryStream stream = new MemoryStream();
            // The workbook is saved fully into memory, and ToArray copies the whole buffer
            // whatever the stream position is.
            workbook.SaveAs(stream);
            return stream.ToArray();
        }
    }
}
