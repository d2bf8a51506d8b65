/*
 * Builds one six-column string table from three sources (extra hours, absences and vacations) for
 * a set of employees and an inclusive date range. It then writes that table as semicolon-separated
 * UTF-8 lines. BuildExport creates the table and calls AppendEmployee for each id, which uses the
 * filter mode to pick the appenders that add rows to the shared table. Vacations are clipped to
 * the range and expanded into one row per payable weekday. Quantities are written as
 * hour-and-minute text through FormatLegacyQuantity, and rows carry a year-month key instead of
 * day dates. Each appender logs and swallows its own exceptions, so one failing source leaves the
 * others untouched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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
    /// FreSoft portal export — semicolon-delimited UTF-8 file.
    /// </summary>
    public sealed class FreSoftPortalExport
    {
        private readonly ILogicContext _logic;

        public FreSoftPortalExport(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Rows come out grouped by employee in input order, and within an employee as extra hours,
        /// then absences, then vacations. No ids gives an empty table.
        /// </summary>
        public (DataTable MergedTable, List<FreSoftExportGridRow> GridRows) BuildExport(
            IEnumerable<Guid> employeeIds,
            DateTime startDate,
            DateTime endInclusive,
            int filterMode)
        {
            DataTable merged = CreateEmptyTable();

            foreach (Guid id in employeeIds)
            {
                AppendEmployee(id, startDate, endInclusive, filterMode, merged);
            }

            return (merged, FreSoftExportGridRow.FromDataTable(merged));
        }

        private void AppendEmployee(Guid id, DateTime startDate, DateTime endInclusive, int filterMode, DataTable merged)
        {
            // An id that is not in the cached employee list adds nothing.
            EmployeeDto? employeeDto = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employeeDto == null)
            {
                return;
            }

            // All runs every branch, and an unmatched mode value runs none.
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
                // Records are fetched for the inclusive range and sorted by date, so each
                // employee's extra-hour rows ascend by day.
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

                // The threshold is subtracted from each record separately.
                int minToSkip = _logic.Core.GetMinExtraHoursToExport(employeeDto);

                foreach (ExtraHourDto extraHour in extraHours)
                {
                    // The double form of the quantity is used here, so the subtraction and the
                    // TimeSpan conversion work on fractional hours.
                    double quantity = extraHour.QuantityDouble;

                    if (minToSkip > 0)
                    {
                        try
                        {
                            if (minToSkip > quantity)
                            {
                                continue;
                            }

                            // For example, with minToSkip 2, a quantity of 3.5 leaves 1.5, which
                            // is formatted as "00130". A quantity of 2 leaves 0 and is dropped.
                            quantity -= minToSkip;
                            if (quantity <= 0)
                            {
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // If the threshold step throws, the row is still written with the
                            // quantity as it stands at that point.
                            AppLog.Log.Error("FreSoftPortalExport extra hours threshold", ex);
                        }
                    }

                    // FromHours turns fractional hours into hours and minutes for
                    // FormatLegacyQuantity.
                    TimeSpan quantityTs = TimeSpan.FromHours(quantity);
                    string number = PadEmployeeNumber(employeeDto);

                    DataRow row = merged.NewRow();
                    // The id column marks extra-hour rows with H, while absence and vacation rows
                    // use F.
                    row["id"] = "H";
                    row["number"] = number;
                    // month holds the year and month, for example 202403, and monthRef holds the
                    // month alone, for example 03.
                    row["month"] = extraHour.Date.ToString("yyyyMM", CultureInfo.InvariantCulture);
                    row["monthRef"] = extraHour.Date.ToString("MM", CultureInfo.InvariantCulture);
                    // Codes are written as returned, with no padding.
                    row["code"] = _logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                    row["quantity"] = FormatLegacyQuantity(quantityTs);
                    merged.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("FreSoftPortalExport extra hours", ex);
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
                // A null result returns without rows, and an empty list adds none.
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
                    // Hours and minutes go straight into a TimeSpan, so 1 h 30 min is written as
                    // "00130".
                    TimeSpan ts = new TimeSpan(absence.Hours, absence.Minutes, 0);

                    DataRow row = merged.NewRow();
                    row["id"] = "F";
                    row["number"] = number;
                    // The month key comes from the absence's start date, even when the absence
                    // runs into a later month.
                    row["month"] = absence.StartDate.ToString("yyyyMM", CultureInfo.InvariantCulture);
                    row["monthRef"] = absence.StartDate.ToString("MM", CultureInfo.InvariantCulture);
                    // A missing reason code is written as an empty field.
                    row["code"] = absence.ReasonCode ?? string.Empty;
                    row["quantity"] = FormatLegacyQuantity(ts);
                    merged.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("FreSoftPortalExport absences", ex);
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
                // The range is not passed here. The loop below chooses which vacations overlap it.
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

                    // Vacation starting inside the range: it is expanded from its own start, up to
                    // the range end or the vacation end.
                    if (startVac.Date >= filterStart.Date && startVac.Date <= filterEndDate)
                    {
                        ExpandVacationDays(employeeDto, vac, startVac, endVac, filterStart, filterEnd, merged);
                        continue;
                    }

                    // Vacation ending inside the range after starting before it: the start is
                    // moved to the range's first date, keeping its time of day, because the
                    // expansion loop writes nothing when its start is before filterStart.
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

                    // The range lies strictly inside the vacation, so the start is advanced the
                    // same way. A vacation outside all three cases adds no rows.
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
                AppLog.Log.Error("FreSoftPortalExport vacations", ex);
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
            // Schedules cover one day before through one day after the span and are keyed by date.
            var schedules = _logic.Core.GetSchedulesDictionary(
                employeeDto.IdEmployees,
                startVacationsDate.Date.AddDays(-1),
                AppConstants.GetEndDay(endVacationsDate.AddDays(1)));

            DateTime filterEndDate = filterEnd.Date;
            DateTime current = startVacationsDate;

            // The loop stops at the earlier of the range end and the vacation end. AddDays keeps
            // the start's time of day on every iteration.
            while (current.Date >= filterStart.Date && current.Date <= filterEndDate && current.Date <= endVacationsDate.Date)
            {
                // A day without a schedule is skipped unless VacationsWithoutSchedule is set.
                // Holidays and weekends are always skipped after that.
                if (!_logic.Parameters.ParametersDto.VacationsWithoutSchedule &&
                    (!schedules.ContainsKey(current.Date) || !schedules[current.Date].EmployeeHasSchedule))
                {
                    current = current.AddDays(1);
                    continue;
                }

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
                // The vacation code is used unpadded, and a missing one becomes an empty field.
                string vacationsCode = _logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

                // MinWorkHours is read as a time-of-day duration. A missing entry falls back to
                // midnight and so gives 0 hours, written as "00000".
                DateTime minWorkHours = schedules.ContainsKey(current.Date)
                    ? schedules[current.Date].MinWorkHours
                    : DateTime.Now.Date;
                TimeSpan ts = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, minWorkHours.Second);
                double hours = ts.TotalHours;

                // NumberDays below 1 halves the day, for example 8 hours becomes 4, written as
                // "00400".
                if (Conversions.GetDouble(vac.NumberDays.ToString(CultureInfo.InvariantCulture), 0) < 1)
                {
                    hours = hours / 2;
                }

                // On the last day with a time set, the quantity becomes the end time minus the
                // running time and overrides the halving. For example, 09:00 to 13:00 gives
                // "00400".
                if (current.Date == endVacationsDate.Date && current.Hour > 0)
                {
                    TimeSpan toSubtract = new TimeSpan(current.Hour, current.Minute, current.Second);
                    TimeSpan endTs = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second);
                    ts = endTs - toSubtract;
                    hours = ts.TotalHours;
                }

                TimeSpan quantityTs = TimeSpan.FromHours(hours);

                DataRow row = merged.NewRow();
                row["id"] = "F";
                row["number"] = number;
                // The month key comes from the vacation's start date, so days that fall in a later
                // month still carry the starting month.
                row["month"] = vac.StartDate.ToString("yyyyMM", CultureInfo.InvariantCulture);
                row["monthRef"] = vac.StartDate.ToString("MM", CultureInfo.InvariantCulture);
                row["code"] = vacationsCode;
                row["quantity"] = FormatLegacyQuantity(quantityTs);
                merged.Rows.Add(row);

                current = current.AddDays(1);
            }
        }

        /// <summary>
        /// Employee number left-padded with "0" to at least 15 digits.
        /// </summary>
        private static string PadEmployeeNumber(EmployeeDto employeeDto)
        {
            // A blank RhEmployeeNumber falls back to Number. The result is padded to 15
            // characters, for example "42" becomes "000000000000042", and longer values are kept
            // whole.
            string number = (employeeDto.RhEmployeeNumber ?? string.Empty).Trim();
            if (number.Length == 0)
            {
                number = employeeDto.Number.ToString(CultureInfo.InvariantCulture);
            }

            while (number.Length < 15)
            {
                number = "0" + number;
            }

            return number;
        }

        /// <summary>
        /// Writes a literal 0 followed by two-digit hours and two-digit minutes, for example 7 h 05
        /// min becomes "00705". ts.Hours leaves out whole days, so 25 hours gives "00100", and
        /// seconds are dropped.
        /// </summary>
        private static string FormatLegacyQuantity(TimeSpan ts)
        {
            return "0"
                + ts.Hours.ToString("00", CultureInfo.InvariantCulture)
                + ts.Minutes.ToString("00", CultureInfo.InvariantCulture);
        }

        private static DataTable CreateEmptyTable()
        {
            // The column names are the keys used by the appenders and by BuildExportFileUtf8.
            return new DataTable
            {
                Columns =
                {
                    { "id", typeof(string) },
                    { "number", typeof(string) },
                    { "month", typeof(string) },
                    { "monthRef", typeof(string) },
                    { "code", typeof(string) },
                    { "quantity", typeof(string) }
                }
            };
        }

        /// <summary>
        /// File bytes: semicolon-delimited, UTF-8 (no BOM).
        /// </summary>
        public static byte[] BuildExportFileUtf8(DataTable? raw)
        {
            using MemoryStream stream = new MemoryStream();
            using StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, leaveOpen: true);

            // A null or empty table yields zero bytes, with no header line.
            if (raw == null || raw.Rows.Count == 0)
            {
                writer.Flush();
                return stream.ToArray();
            }

            // Each row becomes one line with the six fields in a fixed order and no quoting, ended
            // by the platform newline.
            foreach (DataRow row in raw.Rows)
            {
                writer.WriteLine(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "{0};{1};{2};{3};{4};{5}",
                        row["id"]?.ToString() ?? string.Empty,
                        row["number"]?.ToString() ?? string.Empty,
                        row["month"]?.ToString() ?? string.Empty,
                        row["monthRef"]?.ToString() ?? string.Empty,
                        row["code"]?.ToString() ?? string.Empty,
                        row["quantity"]?.ToString() ?? string.Empty));
            }

            // The writer buffers its output, so it must be flushed before the stream is copied, or
            // the last lines would be missing.
            writer.Flush();
            return stream.ToArray();
        }
    }
}
