/*
 * Builds a per-employee JSON export for the Prirerel portal: cost center hours, absences,
 * vacations and overtime over an inclusive date range, plus a flat preview of the same data. Build
 * is the entry point. It resolves the requested employees and asks DynamicExportEngine for
 * absence, vacation and extra-hours rows. It works out cost center hours itself by pairing entry
 * and exit movements on each work day, then maps everything into the nested DTOs. BuildPreviewRows
 * takes a Build result and joins it back to employee aggregates through ResolveEmployeeId.
 * SerializeToJsonUtf8 and GetSuggestedFileName turn a result into file content and a file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ReportViewModel;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// Export in Prirerel portal JSON format.
    /// </summary>
    public static class PrirerelExport
    {
        /// <summary>
        /// Shared serializer settings for SerializeToJsonUtf8. Output is indented and null members
        /// are dropped, so a section the options left out, or one that came out empty, has no key
        /// at all in the JSON. The JsonProperty attributes on the DTOs set the camelCase names; the
        /// default resolver does not.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver(),
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Section labels are used only by the preview rows, never in the JSON. They also set the
        /// preview order, because sections are sorted by label with a case-insensitive ordinal
        /// compare: Absences, Cost Center, Extra Hours, Vacations.
        /// </summary>
        private const string SectionAbsences = "Absences";
        private const string SectionVacations = "Vacations";
        private const string SectionOvertime = "Extra Hours";
        private const string SectionCostCenter = "Cost Center";

        /// <summary>
        /// Switches for the four sections. Every flag defaults to true, so a new instance, or the
        /// one Build makes when it is given null, exports all sections.
        /// </summary>
        public sealed class PrirerelExportOptions
        {
            public bool IncludeAbsences { get; set; } = true;
            public bool IncludeVacations { get; set; } = true;
            public bool IncludeOvertime { get; set; } = true;
            public bool IncludeCostCenterHours { get; set; } = true;
        }

        /// <summary>
        /// Holds the normalized period bounds and the DTOs in employee-number order. The period
        /// dates are kept here for the preview fallback, but the JSON carries them only as strings
        /// inside each employee entry.
        /// </summary>
        public sealed class PrirerelExportResult
        {
            public DateTime PeriodStartDate { get; init; }
            public DateTime PeriodEndDate { get; init; }
            /// <summary>
            /// Starts as an empty array rather than null, so callers can read Count without a null
            /// check.
            /// </summary>
            public IReadOnlyList<PrirerelEmployeeExportDto> Employees { get; init; } = Array.Empty<PrirerelEmployeeExportDto>();
        }

        /// <summary>
        /// Default include options (manual preview): only cost center hours are exported.
        /// </summary>
        public static PrirerelExportOptions CreateDefaultClientOptions()
        {
            // Unlike the all-true defaults of PrirerelExportOptions, this turns off every section
            // except cost center hours.
            return new PrirerelExportOptions
            {
                IncludeAbsences = false,
                IncludeVacations = false,
                IncludeOvertime = false,
                IncludeCostCenterHours = true
            };
        }

        /// <summary>
        /// Row shape for Portal preview grid — flattens the result of <see cref="Build"/> without extra LINQ in the UI layer.
        /// </summary>
        public static System.Collections.Generic.List<PrirerelExportPreviewRowViewModel> BuildPreviewRows(
            PrirerelExportResult result,
            System.Collections.Generic.IReadOnlyList<Guid> employeeIdsOrdered,
            System.Collections.Generic.IReadOnlyDictionary<Guid, EmployeeAggregateDto> employeesById)
        {
            System.Collections.Generic.List<PrirerelExportPreviewRowViewModel> rows = new System.Collections.Generic.List<PrirerelExportPreviewRowViewModel>();
            // A null result, or one with no employees, gives an empty list and skips the index and
            // join below.
            if (result?.Employees == null || result.Employees.Count == 0)
            {
                return rows;
            }

            // Index by exported EmployeeId (string); a later entry with the same id replaces an earlier one.
            System.Collections.Generic.Dictionary<string, PrirerelEmployeeExportDto> exportByEmployeeId
                = new System.Collections.Generic.Dictionary<string, PrirerelEmployeeExportDto>(
                    StringComparer.OrdinalIgnoreCase);
            foreach (PrirerelEmployeeExportDto emp in result.Employees)
            {
                exportByEmployeeId[emp.EmployeeId] = emp;
            }

            // The outer loop only filters: rows are re-sorted at the end, so this order matters
            // only for ties the sort keeps. Ids missing from employeesById, or whose resolved id
            // has no export entry, add no rows.
            foreach (Guid empId in employeeIdsOrdered)
            {
                if (!employeesById.TryGetValue(empId, out EmployeeAggregateDto agg))
                {
                    continue;
                }

                // The key is rebuilt with the same rule Build used to fill EmployeeId, which is
                // what lets an aggregate find its export entry. A change to ResolveEmployeeId
                // applies to both sides.
                string confId = ResolveEmployeeId(agg);
                if (!exportByEmployeeId.TryGetValue(confId, out PrirerelEmployeeExportDto exp))
                {
                    continue;
                }

                // Each section is null-checked, because Build leaves a section null when the
                // options excluded it or it had no entries.
                if (exp.CostCenterHours != null)
                {
                    foreach (PrirerelCostCenterHoursDto x in exp.CostCenterHours)
                    {
                        // Export dates are strings; ParseDateOrDefault turns them back into
                        // DateTime for the grid and uses the period start if a string does not
                        // parse.
                        rows.Add(CreatePreviewRow(agg, SectionCostCenter, ParseDateOrDefault(x.Date, result.PeriodStartDate), x.CostCenter, x.HoursQuantity));
                    }
                }

                if (exp.Absences != null)
                {
                    foreach (PrirerelAbsenceDto x in exp.Absences)
                    {
                        rows.Add(CreatePreviewRow(agg, SectionAbsences, ParseDateOrDefault(x.Date, result.PeriodStartDate), x.AbsenceCode, x.HoursQuantity));
                    }
                }

                if (exp.Vacations != null)
                {
                    foreach (PrirerelVacationDto x in exp.Vacations)
                    {
                        rows.Add(CreatePreviewRow(agg, SectionVacations, ParseDateOrDefault(x.Date, result.PeriodStartDate), x.VacationCode, x.HoursQuantity));
                    }
                }

                if (exp.Overtime != null)
                {
                    foreach (PrirerelOvertimeDto x in exp.Overtime)
                    {
                        rows.Add(CreatePreviewRow(agg, SectionOvertime, ParseDateOrDefault(x.Date, result.PeriodStartDate), x.OvertimeCode, x.HoursQuantity));
                    }
                }
            }

            // Final order: employee number, then section label, then day, then code. OrderBy is
            // stable, so rows equal on all four keys keep the order they were added in.
            return rows
                .OrderBy(r => r.Number)
                .ThenBy(r => r.Section, StringComparer.OrdinalIgnoreCase)
                .ThenBy(r => r.Date)
                .ThenBy(r => r.Code, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Employee fields come from the aggregate, not the export DTO. Null name, department or
        /// code become empty strings so the grid never shows null, and the date is cut to midnight.
        /// </summary>
        private static PrirerelExportPreviewRowViewModel CreatePreviewRow(
            EmployeeAggregateDto employee,
            string section,
            DateTime date,
            string code,
            decimal hoursQuantity)
        {
            return new PrirerelExportPreviewRowViewModel
            {
                IdEmployee = employee.IdEmployees,
                Number = employee.Number,
                Name = employee.Name ?? string.Empty,
                DepartmentName = employee.DepartmentName ?? string.Empty,
                Section = section,
                Date = date.Date,
                Code = code ?? string.Empty,
                HoursQuantity = hoursQuantity
            };
        }

        /// <summary>
        /// Makes the export for the given employees over startDate to endDateInclusive, both taken
        /// as whole days. Each section is gathered once for all employees, then split per employee.
        /// Employees are emitted in employee-number order with one DTO each, even when every
        /// section comes out null.
        /// </summary>
        public static PrirerelExportResult Build(
            ILogicContext logic,
            IReadOnlyList<Guid> employeeIds,
            DateTime startDate,
            DateTime endDateInclusive,
            PrirerelExportOptions options)
        {
            // A null options argument means the all-true defaults, so every section is exported.
            options ??= new PrirerelExportOptions();

            // Empty GUIDs and duplicates are dropped before any lookup, so an employee appears at
            // most once in the output.
            List<Guid> ids = (employeeIds ?? Array.Empty<Guid>())
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();

            // Times of day are removed from both bounds. For example, a start of 14:30 on some day
            // becomes midnight of that day, and the result reports these normalized dates.
            DateTime start = startDate.Date;
            DateTime endDate = endDateInclusive.Date;

            // With no usable ids the result is returned at once, before logic is touched, so
            // nothing is queried.
            if (ids.Count == 0)
            {
                return new PrirerelExportResult
                {
                    PeriodStartDate = start,
                    PeriodEndDate = endDate,
                    Employees = Array.Empty<PrirerelEmployeeExportDto>()
                };
            }

            HashSet<Guid> idsSet = new HashSet<Guid>(ids);
            IEnumerable<EmployeeAggregateDto> allEmployees = logic.EmployeeDetails.EmployeeList;
            // Only requested employees are kept. If the employee list holds the same id twice, the
            // first entry wins. Requested ids with no aggregate are missing here and are later
            // skipped without an error.
            Dictionary<Guid, EmployeeAggregateDto> employeesById = (allEmployees ?? Enumerable.Empty<EmployeeAggregateDto>())
                .Where(x => idsSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            DynamicExportEngine engine = new DynamicExportEngine(logic);

            // Each collection starts empty so the per-employee builders can filter it even when
            // its section is switched off.
            List<DynamicExportReportViewModel> absenceRows = new List<DynamicExportReportViewModel>();
            List<DynamicExportReportViewModel> vacationRows = new List<DynamicExportReportViewModel>();
            List<DynamicExportReportViewModel> overtimeRows = new List<DynamicExportReportViewModel>();
            Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>> costCenterHoursByEmployee =
                new Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>>();

            if (options.IncludeAbsences)
            {
                // includeVacationTypes is false, so vacation types stay out of the absence rows;
                // vacations come only from BuildVacationRows.
                absenceRows = engine.BuildAbsenceRows(
                    ids,
                    employeesById,
                    start,
                    endDateInclusive,
                    includeVacationTypes: false);
            }

            if (options.IncludeVacations)
            {
                vacationRows = engine.BuildVacationRows(
                    ids,
                    employeesById,
                    start,
                    endDateInclusive);
            }

            if (options.IncludeOvertime)
            {
                overtimeRows = engine.BuildExtraHoursRows(
                    ids,
                    employeesById,
                    start,
                    endDateInclusive);
            }

            // Unlike the other sections, cost center hours are not read from the engine; they are
            // computed here from raw movements.
            if (options.IncludeCostCenterHours)
            {
                costCenterHoursByEmployee = BuildCostCenterHoursByEmployee(
                    logic,
                    ids,
                    start,
                    endDateInclusive);
            }

            // Both period strings are formatted once and shared by every employee DTO.
            List<PrirerelEmployeeExportDto> employees = new List<PrirerelEmployeeExportDto>();
            string periodStart = FormatDate(start);
            string periodEnd = FormatDate(endDate);

            // Sorting puts ids by employee number; an id with no aggregate sorts last as
            // int.MaxValue and is then skipped by the check below.
            foreach (Guid id in ids.OrderBy(id => employeesById.TryGetValue(id, out EmployeeAggregateDto aggregate) ? aggregate.Number : int.MaxValue))
            {
                if (!employeesById.TryGetValue(id, out EmployeeAggregateDto employee))
                {
                    continue;
                }

                // Each Optional builder returns null when its flag is off or the employee has no
                // entries, which keeps that key out of the JSON.
                PrirerelEmployeeExportDto dto = new PrirerelEmployeeExportDto
                {
                    EmployeeId = ResolveEmployeeId(employee),
                    PeriodStartDate = periodStart,
                    PeriodEndDate = periodEnd,
                    CostCenterHours = BuildOptionalCostCenterHoursList(options, costCenterHoursByEmployee, id),
                    Absences = BuildOptionalAbsenceList(options, absenceRows, id),
                    Vacations = BuildOptionalVacationList(options, vacationRows, id),
                    Overtime = BuildOptionalOvertimeList(options, overtimeRows, id)
                };

                employees.Add(dto);
            }

            return new PrirerelExportResult
            {
                PeriodStartDate = start,
                PeriodEndDate = endDate,
                Employees = employees
            };
        }

        /// <summary>
        /// Gives employee → work day → cost center code → hours. Movements are read once for all
        /// employees. On each work day, an entry followed right away by an exit forms a pair, and
        /// the pair's hours go to the cost center of the entry's device.
        /// </summary>
        private static Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>> BuildCostCenterHoursByEmployee(
            ILogicContext logic,
            List<Guid> employeeIds,
            DateTime startDate,
            DateTime endDateInclusive)
        {
            Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>> result =
                new Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>>();

            // Pre-populate every requested employee key so callers can look them up safely
            // even when no clock-in/clock-out pair exists in the date range.
            foreach (Guid employeeId in employeeIds)
            {
                result[employeeId] = new Dictionary<DateTime, Dictionary<string, decimal>>();
            }

            if (employeeIds.Count == 0)
            {
                return result;
            }

            // Upper bound of the movement query comes from AppConstants.GetEndDay for the last
            // day, while work resumes below are filtered by the bare date.
            DateTime endOfPeriod = AppConstants.GetEndDay(endDateInclusive);
            // The same setting goes into GetCorrectMovementDate for both ends of a pair, so
            // durations match how movements are timed elsewhere.
            bool ignoreSeconds = logic.Parameters.ParametersDto.IgnoreSecondsOfMovements;

            // Lookup tables:
            //   DeviceId  -> Device.IdCostCenterAffectation
            //   CostCenterId -> CostCenter.Code
            IEnumerable<DeviceDto> deviceLookup = logic.AuxiliarTables?.Devices
                ?? logic.CrudService.GetAll<DeviceDto>()
                ?? new List<DeviceDto>();
            // Devices come from the cached auxiliary tables when present; otherwise they are
            // loaded through CrudService. Duplicate ids keep the first device.
            Dictionary<Guid, DeviceDto> devicesById = deviceLookup
                .GroupBy(device => device.IdDevices)
                .ToDictionary(group => group.Key, group => group.First());

            IEnumerable<CostCenterDto> costCenterLookup = logic.AuxiliarTables?.CostCenters
                ?? logic.CrudService.GetAll<CostCenterDto>()
                ?? new List<CostCenterDto>();
            // Same source order as devices. The cost center's Code is what the export writes, not
            // its id.
            Dictionary<Guid, CostCenterDto> costCenterById = costCenterLookup
                .GroupBy(costCenter => costCenter.IdCostCenter)
                .ToDictionary(group => group.Key, group => group.First());

            // Work days in the requested period, used as the day-by-day reference
            // for pairing clock-in / clock-out movements.
            List<WorkResumeDto> workResumes = logic.CrudService
                .GetByFilters<WorkResumeDto>(new[]
                {
                    CrudFilter.In("IdEmployee", employeeIds),
                    CrudFilter.Between("Date", startDate, endDateInclusive.Date)
                })
                .OrderBy(workResume => workResume.IdEmployee)
                .ThenBy(workResume => workResume.Date)
                .ToList();

            // With no work days, or later no movements, each employee keeps an empty day map, so
            // no cost center entries are produced.
            if (workResumes.Count == 0)
            {
                return result;
            }

            List<MovementDto> movements = logic.MovementRepository.GetList(
                employeeIds,
                startDate,
                endOfPeriod);

            if (movements.Count == 0)
            {
                return result;
            }

            // Group movements by employee, leaving out work-code movements; each work day
            // then takes the movements between its start and end of day.
            Dictionary<Guid, List<MovementDto>> movementsByEmployee = movements
                .Where(movement => !DomainLogicHelper.IsWorkCodeMovement(movement.WorkCode))
                .GroupBy(movement => movement.IdEmployee)
                .ToDictionary(group => group.Key, group => group.ToList());

            // Work resumes come sorted by employee and date, so each employee's days are handled
            // in date order. A resume for an employee with no non-work-code movements is skipped.
            foreach (WorkResumeDto workResume in workResumes)
            {
                if (!movementsByEmployee.TryGetValue(workResume.IdEmployee, out List<MovementDto> employeeMovements))
                {
                    continue;
                }

                // Inclusive on both ends of the work day window; sorting by time is required,
                // because pairing only looks at the next movement.
                List<MovementDto> dayMovements = employeeMovements
                    .Where(movement => movement.Date >= workResume.StartOfDay && movement.Date <= workResume.EndOfDay)
                    .OrderBy(movement => movement.Date)
                    .ToList();

                if (dayMovements.Count == 0)
                {
                    continue;
                }

                // Hours are booked on the work resume's date, not on the movement dates, so a pair
                // that crosses midnight still counts for the day it started.
                DateTime workDay = workResume.Date.Date;

                // The loop moves by one normally and by two after a pair is used or thrown away.
                // For example, entry, entry, exit: the first entry is followed by an entry, so it
                // is passed over; the second entry then pairs with the exit.
                for (int index = 0; index < dayMovements.Count; index++)
                {
                    MovementDto entryMovement = dayMovements[index];

                    // Exits and other movement types are never the start of a pair.
                    if (!DomainLogicHelper.IsEntryMovement(entryMovement.MovimentType))
                    {
                        continue;
                    }

                    if (index + 1 >= dayMovements.Count)
                    {
                        // Unmatched entry movement (no paired exit) — skip the rest of the day.
                        break;
                    }

                    // Only the next movement can close the pair; a later exit past a non-exit is
                    // not searched for.
                    MovementDto exitMovement = dayMovements[index + 1];
                    if (!DomainLogicHelper.IsExitMovement(exitMovement.MovimentType))
                    {
                        // The next movement is not an exit — move on.
                        continue;
                    }

                    // The cost center comes from the entry movement's device only; the exit's
                    // device is not looked at.
                    string costCenterCode = ResolveCostCenterCodeFromDevice(
                        entryMovement.Device,
                        devicesById,
                        costCenterById);

                    // The index++ before continue, plus the loop step, drops both movements of the
                    // unmapped pair, so the exit is not tested as an entry.
                    if (string.IsNullOrEmpty(costCenterCode))
                    {
                        // No cost center mapping for the device: skip this pair.
                        index++;
                        continue;
                    }

                    // Times go through the shared helper so the seconds setting applies before
                    // subtracting.
                    DateTime entryDateTime = DomainLogicHelper.GetCorrectMovementDate(ignoreSeconds, entryMovement);
                    DateTime exitDateTime = DomainLogicHelper.GetCorrectMovementDate(ignoreSeconds, exitMovement);

                    // A pair whose exit is not after its entry is thrown away whole, in the same
                    // way as an unmapped device.
                    if (exitDateTime <= entryDateTime)
                    {
                        index++;
                        continue;
                    }

                    // Each pair is rounded to two decimals before it is added. For example,
                    // 08:00–10:20 gives 2.333… → 2.33.
                    decimal hours = RoundHours((exitDateTime - entryDateTime).TotalHours);
                    AddCostCenterHours(result, workResume.IdEmployee, workDay, costCenterCode, hours);
                    index++; // advance past the paired exit
                }
            }
            return result;
        }

        /// <summary>
        /// Adds one pair's hours to the nested maps and creates the employee and day levels when
        /// they are missing. Codes within a day are compared case-insensitively, so codes that
        /// differ only in case add into one entry.
        /// </summary>
        private static void AddCostCenterHours(
            Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>> result,
            Guid employeeId,
            DateTime workDay,
            string costCenterCode,
            decimal hours)
        {
            // Zero or negative hours, such as a pair shorter than half a hundredth of an hour that
            // rounded to 0.00, create no day or code entry.
            if (hours <= 0)
            {
                return;
            }

            if (!result.TryGetValue(employeeId, out Dictionary<DateTime, Dictionary<string, decimal>> employeeDays))
            {
                employeeDays = new Dictionary<DateTime, Dictionary<string, decimal>>();
                result[employeeId] = employeeDays;
            }

            if (!employeeDays.TryGetValue(workDay, out Dictionary<string, decimal> day))
            {
                day = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
                employeeDays[workDay] = day;
            }

            if (day.TryGetValue(costCenterCode, out decimal existing))
            {
                // Sums are rounded again. For example, 2.33 for 08:00–10:20 plus 2.67 for
                // 11:00–13:40 gives 5.00 under one code.
                day[costCenterCode] = RoundHours((double)(existing + hours));
            }
            else
            {
                day[costCenterCode] = hours;
            }
        }

        /// <summary>
        /// Maps a device id to a trimmed cost center code. It returns an empty string when any step
        /// fails, and the caller then drops the pair.
        /// </summary>
        private static string ResolveCostCenterCodeFromDevice(
            Guid deviceId,
            Dictionary<Guid, DeviceDto> devicesById,
            Dictionary<Guid, CostCenterDto> costCenterById)
        {
            // An empty device id, or one equal to AppIdentifiers.idDevices, is treated as having
            // no cost center.
            if (deviceId == Guid.Empty || deviceId == AppIdentifiers.idDevices)
            {
                return string.Empty;
            }

            if (!devicesById.TryGetValue(deviceId, out DeviceDto device))
            {
                return string.Empty;
            }

            // Prefer the device's own IdCostCenterAffectation, fall back to IdCostCenter
            // when the affectation is the idCostCenter sentinel.
            Guid effectiveId = device.IdCostCenterAffectation == AppIdentifiers.idCostCenter
                ? device.IdCostCenter
                : device.IdCostCenterAffectation;

            // An effective id that is empty, or is still the AppIdentifiers.idCostCenter value
            // after the fallback, yields no code.
            if (effectiveId == Guid.Empty || effectiveId == AppIdentifiers.idCostCenter)
            {
                return string.Empty;
            }

            if (!costCenterById.TryGetValue(effectiveId, out CostCenterDto costCenter))
            {
                return string.Empty;
            }

            // A null code becomes empty and surrounding spaces are removed, so a blank code is
            // also rejected by the caller.
            return (costCenter.Code ?? string.Empty).Trim();
        }

        /// <summary>
        /// Flattens one employee's day map into DTOs ordered by day, then by code without regard to
        /// case. An employee with no days gives an empty list.
        /// </summary>
        private static List<PrirerelCostCenterHoursDto> BuildCostCenterHoursList(
            Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>> costCenterHoursByEmployee,
            Guid employeeId)
        {
            if (!costCenterHoursByEmployee.TryGetValue(employeeId, out Dictionary<DateTime, Dictionary<string, decimal>> employeeDays)
                || employeeDays.Count == 0)
            {
                return new List<PrirerelCostCenterHoursDto>();
            }

            // Each day gives one DTO per cost center code, with the date formatted as yyyy-MM-dd.
            return employeeDays
                .OrderBy(dayEntry => dayEntry.Key)
                .SelectMany(dayEntry => dayEntry.Value
                    .OrderBy(costCenterEntry => costCenterEntry.Key, StringComparer.OrdinalIgnoreCase)
                    .Select(costCenterEntry => new PrirerelCostCenterHoursDto
                    {
                        Date = FormatDate(dayEntry.Key),
                        CostCenter = costCenterEntry.Key,
                        HoursQuantity = costCenterEntry.Value
                    }))
                .ToList();
        }

        private static List<PrirerelCostCenterHoursDto> BuildOptionalCostCenterHoursList(
            PrirerelExportOptions options,
            Dictionary<Guid, Dictionary<DateTime, Dictionary<string, decimal>>> costCenterHoursByEmployee,
            Guid employeeId)
        {
            if (!options.IncludeCostCenterHours)
            {
                return null;
            }

            List<PrirerelCostCenterHoursDto> list = BuildCostCenterHoursList(costCenterHoursByEmployee, employeeId);
            // An empty list becomes null so the JSON leaves out the section instead of writing an
            // empty array.
            return list.Count == 0 ? null : list;
        }

        /// <summary>
        /// The absence, vacation and overtime builders share one pattern: return null when the flag
        /// is off, filter the shared rows to this employee, map them, and turn an empty result into
        /// null.
        /// </summary>
        private static List<PrirerelAbsenceDto> BuildOptionalAbsenceList(
            PrirerelExportOptions options,
            List<DynamicExportReportViewModel> absenceRows,
            Guid employeeId)
        {
            if (!options.IncludeAbsences)
            {
                return null;
            }

            List<PrirerelAbsenceDto> list = MapAbsenceRows(
                absenceRows.Where(row => row.IdEmployee == employeeId));
            return list.Count == 0 ? null : list;
        }

        private static List<PrirerelVacationDto> BuildOptionalVacationList(
            PrirerelExportOptions options,
            List<DynamicExportReportViewModel> vacationRows,
            Guid employeeId)
        {
            if (!options.IncludeVacations)
            {
                return null;
            }

            List<PrirerelVacationDto> list = MapVacationRows(
                vacationRows.Where(row => row.IdEmployee == employeeId));
            return list.Count == 0 ? null : list;
        }

        private static List<PrirerelOvertimeDto> BuildOptionalOvertimeList(
            PrirerelExportOptions options,
            List<DynamicExportReportViewModel> overtimeRows,
            Guid employeeId)
        {
            if (!options.IncludeOvertime)
            {
                return null;
            }

            List<PrirerelOvertimeDto> list = MapOvertimeRows(
                overtimeRows.Where(row => row.IdEmployee == employeeId));
            return list.Count == 0 ? null : list;
        }

        /// <summary>
        /// Sorted by date then code; a missing Quantity becomes 0 hours, and any other value is
        /// rounded to two decimals.
        /// </summary>
        private static List<PrirerelAbsenceDto> MapAbsenceRows(IEnumerable<DynamicExportReportViewModel> rows)
        {
            return rows
                .OrderBy(r => r.Date)
                .ThenBy(r => r.Code, StringComparer.OrdinalIgnoreCase)
                .Select(r => new PrirerelAbsenceDto
                {
                    Date = FormatDate(r.Date),
                    AbsenceCode = r.Code ?? string.Empty,
                    HoursQuantity = RoundHoursFromQuantity(r.Quantity)
                })
                .ToList();
        }

        /// <summary>
        /// Vacations are dated by StartDate when it is set (not DateTime.MinValue) and otherwise by
        /// Date; the same choice is used for sorting and for output.
        /// </summary>
        private static List<PrirerelVacationDto> MapVacationRows(IEnumerable<DynamicExportReportViewModel> rows)
        {
            return rows
                .OrderBy(r => r.StartDate != DateTime.MinValue ? r.StartDate : r.Date)
                .ThenBy(r => r.Code, StringComparer.OrdinalIgnoreCase)
                .Select(r => new PrirerelVacationDto
                {
                    Date = FormatDate(r.StartDate != DateTime.MinValue ? r.StartDate : r.Date),
                    VacationCode = r.Code ?? string.Empty,
                    HoursQuantity = RoundHoursFromQuantity(r.Quantity)
                })
                .ToList();
        }

        /// <summary>
        /// Same mapping as absences, with the code written to overtimeCode.
        /// </summary>
        private static List<PrirerelOvertimeDto> MapOvertimeRows(IEnumerable<DynamicExportReportViewModel> rows)
        {
            return rows
                .OrderBy(r => r.Date)
                .ThenBy(r => r.Code, StringComparer.OrdinalIgnoreCase)
                .Select(r => new PrirerelOvertimeDto
                {
                    Date = FormatDate(r.Date),
                    OvertimeCode = r.Code ?? string.Empty,
                    HoursQuantity = RoundHoursFromQuantity(r.Quantity)
                })
                .ToList();
        }

        /// <summary>
        /// Exported employee id: the trimmed RH employee number, taken first from the aggregate and
        /// then from its Employee entity. Only when both are null or blank does it use Number in
        /// invariant culture, so 42 becomes "42".
        /// </summary>
        private static string ResolveEmployeeId(EmployeeAggregateDto employee)
        {
            string rhNumber = (employee.RhEmployeeNumber ?? employee.Employee?.RhEmployeeNumber ?? string.Empty).Trim();
            if (!string.IsNullOrEmpty(rhNumber))
            {
                return rhNumber;
            }

            return employee.Number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A null quantity means 0 hours rather than an error; otherwise the TimeSpan's total hours
        /// are rounded, so 1 h 45 min becomes 1.75.
        /// </summary>
        private static decimal RoundHoursFromQuantity(TimeSpan? quantity)
        {
            if (!quantity.HasValue)
            {
                return 0m;
            }

            return RoundHours(quantity.Value.TotalHours);
        }

        private static decimal RoundHours(double hours)
        {
            // Two decimals with midpoints rounded away from zero, so 1.125 gives 1.13 and not the
            // banker's 1.12.
            return Math.Round((decimal)hours, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Fixed invariant format, so the output does not depend on the machine's culture;
        /// ParseDateOrDefault reads the same format back.
        /// </summary>
        private static string FormatDate(DateTime date)
        {
            return date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads only the exact yyyy-MM-dd form; a null, empty or differently formatted string
        /// returns the fallback's date instead of throwing.
        /// </summary>
        private static DateTime ParseDateOrDefault(string value, DateTime fallback)
        {
            if (DateTime.TryParseExact(
                    value,
                    "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out DateTime parsed))
            {
                return parsed.Date;
            }

            return fallback.Date;
        }

        /// <summary>
        /// One JSON object per employee. The period strings are always written, and each section
        /// list is written only when it is not null.
        /// </summary>
        public sealed class PrirerelEmployeeExportDto
        {
            [JsonProperty("employeeId")]
            public string EmployeeId { get; set; } = string.Empty;

            [JsonProperty("periodStartDate")]
            public string PeriodStartDate { get; set; } = string.Empty;

            [JsonProperty("periodEndDate")]
            public string PeriodEndDate { get; set; } = string.Empty;

            [JsonProperty("costCenterHours", NullValueHandling = NullValueHandling.Ignore)]
            public List<PrirerelCostCenterHoursDto> CostCenterHours { get; set; }

            [JsonProperty("absences", NullValueHandling = NullValueHandling.Ignore)]
            public List<PrirerelAbsenceDto> Absences { get; set; }

            [JsonProperty("vacations", NullValueHandling = NullValueHandling.Ignore)]
            public List<PrirerelVacationDto> Vacations { get; set; }

            [JsonProperty("overtime", NullValueHandling = NullValueHandling.Ignore)]
            public List<PrirerelOvertimeDto> Overtime { get; set; }
        }

        /// <summary>
        /// The four entry DTOs share hoursQuantity and date and differ only in the name of their
        /// code property.
        /// </summary>
        public sealed class PrirerelCostCenterHoursDto
        {
            [JsonProperty("hoursQuantity")]
            public decimal HoursQuantity { get; set; }

            [JsonProperty("date")]
            public string Date { get; set; } = string.Empty;

            [JsonProperty("costCenter")]
            public string CostCenter { get; set; } = string.Empty;
        }

        public sealed class PrirerelAbsenceDto
        {
            [JsonProperty("hoursQuantity")]
            public decimal HoursQuantity { get; set; }

            [JsonProperty("date")]
            public string Date { get; set; } = string.Empty;

            [JsonProperty("absenceCode")]
            public string AbsenceCode { get; set; } = string.Empty;
        }

        public sealed class PrirerelVacationDto
        {
            [JsonProperty("hoursQuantity")]
            public decimal HoursQuantity { get; set; }

            [JsonProperty("date")]
            public string Date { get; set; } = string.Empty;

            [JsonProperty("vacationCode")]
            public string VacationCode { get; set; } = string.Empty;
        }

        public sealed class PrirerelOvertimeDto
        {
            [JsonProperty("hoursQuantity")]
            public decimal HoursQuantity { get; set; }

            [JsonProperty("date")]
            public string Date { get; set; } = string.Empty;

            [JsonProperty("overtimeCode")]
            public string OvertimeCode { get; set; } = string.Empty;
        }

        /// <summary>
        /// Writes only the employee array, so the top-level JSON is an array and the result's
        /// DateTime period bounds are not included. A null result gives "[]".
        /// </summary>
        public static byte[] SerializeToJsonUtf8(PrirerelExportResult result)
        {
            string json = JsonConvert.SerializeObject(
                result?.Employees ?? Array.Empty<PrirerelEmployeeExportDto>(),
                JsonSettings);

            // Encoding.UTF8.GetBytes returns the bytes with no byte-order mark.
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// The file name holds the moment as year-month-day, an underscore, then 24-hour hours,
        /// minutes and seconds; the format uses the current culture's separators, though none
        /// appear in this pattern.
        /// </summary>
        public static string GetSuggestedFileName(DateTime exportMoment)
        {
            return $"Prirerel_{exportMoment:yyyyMMdd_HHmmss}.json";
        }
    }
}
