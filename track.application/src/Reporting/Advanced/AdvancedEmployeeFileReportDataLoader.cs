/*
 * Loads each section of a full employee record report for a list of employee IDs, using one batch
 * query per section instead of one query per employee. Every loader returns an empty result
 * without querying when the ID list is empty. Most loaders go through the private Query helper,
 * which removes duplicate IDs and then calls either a repository method or the generic CrudService
 * filter with an IN condition and optional ascending ordering. RFID cards and terminals need extra
 * joining: cards are kept only when linked to a requested employee, and terminal rows combine
 * per-device enrollment flags with each device's latest movement. The Resolve helpers turn numeric
 * codes into display names and fall back to the number as text.
 */
namespace track.application.Reporting.Advanced;

using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;

/// <summary>
/// Carregamento por lotes das secoes da ficha completa do funcionario.
/// </summary>
public static class AdvancedEmployeeFileReportDataLoader
{
    /// <summary>
    /// Query has already removed duplicate IDs; ToList copies them into a new List for the
    /// repository call.
    /// </summary>
    public static List<EmployeeWorkCityDto> LoadWorkCities(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeWorkCityListDto(ids.ToList()));

    public static List<EmployeeSuperiorDto> LoadSuperiors(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeSuperiorListDto(ids.ToList()));

    /// <summary>
    /// The filter column is a string literal whose spelling varies by DTO type ("idEmployee",
    /// "idEmployees", "IdEmployee"), so a new loader should reuse the literal already used for the
    /// same DTO type, not one from a neighbouring loader.
    /// </summary>
    public static List<VacationResumeDto> LoadVacationResumes(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<VacationResumeDto>(
            CrudFilter.In("idEmployee", ids),
            CrudOrderBy.Ascending(nameof(VacationResumeDto.Year))));

    /// <summary>
    /// Rows are sorted only by StartDate, not grouped by employee, so rows of different employees
    /// interleave in the result.
    /// </summary>
    public static List<EmployeeNotAllowVacationDto> LoadVacationNotAllowed(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<EmployeeNotAllowVacationDto>(
            CrudFilter.In("idEmployees", ids),
            CrudOrderBy.Ascending(nameof(EmployeeNotAllowVacationDto.StartDate))));

    public static List<EmployeeProfileDto> LoadScheduleProfiles(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.ProfileRepository.GetEmployeeProfileListDto(ids.ToList()));

    public static List<EmployeeScaleServiceDto> LoadScheduleScaleServices(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.ScaleRepository.GetEmployeeScaleServiceListDto(ids.ToList()));

    public static List<AiEmployeeParameterDto> LoadAiScheduleParameters(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<AiEmployeeParameterDto>(
            CrudFilter.In("IdEmployee", ids),
            CrudOrderBy.Ascending(nameof(AiEmployeeParameterDto.StartDate))));

    public static List<AiEmployeeAllowedScheduleDto> LoadAiAllowedSchedules(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<AiEmployeeAllowedScheduleDto>(
            CrudFilter.In("IdEmployee", ids),
            CrudOrderBy.Ascending(nameof(AiEmployeeAllowedScheduleDto.StartDate))));

    /// <summary>
    /// Fetches cards and employee–card links in two queries, then keeps only cards linked to one of
    /// the requested employees. The result is sorted by the owning employee's ID, then by
    /// OriginalNumber.
    /// </summary>
    public static List<RfidCardDto> LoadRfidCards(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
    {
        if (employeeIds.Count == 0)
            return new List<RfidCardDto>();

        // Duplicates are removed before both queries so each employee is sent once.
        var ids = employeeIds.Distinct().ToList();
        var cards = logic.BiometricRepository.GetRfidCardListDto(ids);
        var links = logic.CrudService.GetByFilter<EmployeeRfidCardDto>(CrudFilter.In("idEmployees", ids));
        // When one card has links to several requested employees, only the first link returned is
        // kept; grouping first is what lets ToDictionary run, since duplicate card keys would make
        // it throw. For example, a card linked to E1 and then E2 maps to E1.
        var employeeByCard = links.GroupBy(link => link.IdRfidCards)
            .ToDictionary(group => group.Key, group => group.First().IdEmployees);

        // The Where runs before the OrderBy, so the dictionary indexer there never meets a card
        // that has no link; cards returned by the repository without a matching link are dropped.
        return cards
            .Where(card => employeeByCard.ContainsKey(card.IdRfidCards))
            .OrderBy(card => employeeByCard[card.IdRfidCards])
            .ThenBy(card => card.OriginalNumber)
            .ToList();
    }

    /// <summary>
    /// Builds the card ID to employee ID map with the same filter and first-link rule used inside
    /// LoadRfidCards, so report code can attach each card to a single employee.
    /// </summary>
    public static Dictionary<System.Guid, System.Guid> BuildRfidCardEmployeeMap(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
    {
        if (employeeIds.Count == 0)
            return new Dictionary<System.Guid, System.Guid>();

        return logic.CrudService.GetByFilter<EmployeeRfidCardDto>(
                CrudFilter.In("idEmployees", employeeIds.Distinct().ToList()))
            .GroupBy(link => link.IdRfidCards)
            .ToDictionary(group => group.Key, group => group.First().IdEmployees);
    }

    /// <summary>
    /// No ordering is passed, so plates come back in whatever order CrudService returns them.
    /// </summary>
    public static List<PlateDto> LoadPlates(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(
            logic,
            employeeIds,
            ids => logic.CrudService.GetByFilter<PlateDto>(CrudFilter.In("idEmployees", ids)).ToList());

    /// <summary>
    /// Sorting by Year then Month puts a row with Year Y and Month 12 before a row with Year Y+1
    /// and Month 1.
    /// </summary>
    public static List<HourPackageDto> LoadHourPackages(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<HourPackageDto>(
            CrudFilter.In("IdEmployee", ids),
            CrudOrderBy.Ascending(nameof(HourPackageDto.Year)),
            CrudOrderBy.Ascending(nameof(HourPackageDto.Month))));

    public static List<HourPackageManualAdjustmentDto> LoadHourPackageAdjustments(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<HourPackageManualAdjustmentDto>(
            CrudFilter.In("idEmployees", ids),
            CrudOrderBy.Ascending(nameof(HourPackageManualAdjustmentDto.Year)),
            CrudOrderBy.Ascending(nameof(HourPackageManualAdjustmentDto.Month))));

    /// <summary>
    /// Types are ordered by Code rather than by date, so rows of different employees are mixed
    /// together by code.
    /// </summary>
    public static List<EmployeeTypeExtraHourDto> LoadTypeExtraHours(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<EmployeeTypeExtraHourDto>(
            CrudFilter.In("idEmployees", ids),
            CrudOrderBy.Ascending(nameof(EmployeeTypeExtraHourDto.Code))));

    public static List<EmployeeContingentDto> LoadContingents(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeContingentListDto(ids.ToList()));

    public static List<EmployeeContingentValueDto> LoadContingentValues(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeContingentValueListDto(ids.ToList()));

    public static List<EmployeeAutomaticInOutDto> LoadAutomaticInOuts(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<EmployeeAutomaticInOutDto>(
            CrudFilter.In("idEmployee", ids),
            CrudOrderBy.Ascending(nameof(EmployeeAutomaticInOutDto.BeginDate))));

    public static List<EmployeeWorkRegimeDto> LoadWorkRegimes(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<EmployeeWorkRegimeDto>(
            CrudFilter.In("IdEmployee", ids),
            CrudOrderBy.Ascending(nameof(EmployeeWorkRegimeDto.StartDate))));

    public static List<EmployeeZoneDto> LoadZones(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.ZoneRepository.GetEmployeeZoneListDto(ids.ToList()));

    public static List<EmployeeTaskManagementDto> LoadTasks(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.TaskManagementRepository.GetEmployeeTaskManagementListDto(ids.ToList()));

    public static List<TrainingDto> LoadTraining(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<TrainingDto>(
            CrudFilter.In("IdEmployee", ids),
            CrudOrderBy.Ascending(nameof(TrainingDto.DateTraining))));

    public static List<EmployeeContractDto> LoadContracts(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeContractListDto(ids.ToList()));

    public static List<EmployeeSkillDto> LoadSkills(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeSkillListDto(ids.ToList()));
    /// <summary>
    /// The column name comes from nameof, so it follows a rename of the IdEmployee property, unlike
    /// the string literals above.
    /// </summary>
    public static List<EmployeeBenefitDto> LoadBenefits(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<EmployeeBenefitDto>(
            CrudFilter.In(nameof(EmployeeBenefitDto.IdEmployee), ids),
            CrudOrderBy.Ascending(nameof(EmployeeBenefitDto.CreatedAt))));

    public static List<EmployeeResponsibilityDto> LoadResponsibilities(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.CrudService.GetByFilter<EmployeeResponsibilityDto>(
            CrudFilter.In(nameof(EmployeeResponsibilityDto.IdEmployee), ids),
            CrudOrderBy.Ascending(nameof(EmployeeResponsibilityDto.CreatedAt))));

    public static List<EmployeeOperationalSkillDto> LoadOperationalSkills(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeOperationalSkillListDto(ids.ToList()));

    public static List<EmployeeCareerFunctionDto> LoadCareerFunctions(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeCareerFunctionListDto(ids.ToList()));

    public static List<AptitudeExamEmployeeDto> LoadAptitudeExams(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetAptitudeExamEmployeeListDto(ids.ToList()));

    public static List<DocumentDto> LoadDocuments(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetDocumentListDto(ids.ToList(), true, System.Guid.Empty));

    public static List<EmployeeSalaryDto> LoadSalaries(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeSalaryListDto(ids.ToList()));

    public static List<EmployeeDocumentTypeDto> LoadDocumentTypes(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds) =>
        Query(logic, employeeIds, ids => logic.EmployeeRepository.GetEmployeeDocumentTypeListDto(ids.ToList()));

    /// <summary>
    /// Unlike the other loaders, this one runs two queries per employee (device enrollments and
    /// movements), so its cost grows with the number of distinct IDs. It produces one row per
    /// employee per enrolled device known in AuxiliarTables.Devices.
    /// </summary>
    public static List<EmployeeTerminalReportRow> LoadTerminals(ILogicContext logic, IReadOnlyList<System.Guid> employeeIds)
    {
        if (employeeIds.Count == 0)
            return new List<EmployeeTerminalReportRow>();

        var ids = employeeIds.Distinct().ToList();
        // A null device table is treated as empty; the set of available IDs is then empty and
        // every enrollment is filtered out, so no rows are returned even though the per-employee
        // queries still run.
        var devices = logic.AuxiliarTables.Devices ?? new List<DeviceDto>();
        var availableDeviceIds = new HashSet<System.Guid>(devices.Select(device => device.IdDevices));
        var result = new List<EmployeeTerminalReportRow>();

        foreach (var employeeId in ids)
        {
            // Employees missing from the loaded EmployeeDetails list, or whose Employee is null,
            // are skipped silently and get no terminal rows.
            var employee = logic.EmployeeDetails.EmployeeList?.FirstOrDefault(e => e.IdEmployees == employeeId);
            if (employee?.Employee is null)
                continue;

            // Enrollments on devices missing from the device table are dropped here, before the
            // movement lookup.
            var userInDevices = logic.CrudService.GetByColumn<UserInDeviceDto>(employeeId, "Id_Employees")
                .Where(userInDevice => availableDeviceIds.Contains(userInDevice.Id_Device))
                .ToList();

            var joinDate = employee.Employee.JoinDateDecrypt;
            // The movement window starts at the later of the decrypted join date and the
            // application minimum date, so an unset or very old join date never pushes the start
            // below that minimum.
            var startDate = joinDate > AppConstants.GetMinimunDate() ? joinDate : AppConstants.GetMinimunDate();
            // The window ends at the current local time; the remaining arguments are passed fixed
            // for every employee.
            var movements = logic.MovementRepository.GetList(
                new List<System.Guid> { employeeId },
                startDate,
                System.DateTime.Now,
                true,
                false,
                1,
                false);
            // Keeps only the latest Date per device. An enrolled device with no movement in the
            // window gets no entry and so a null LastMovementDate below.
            var lastMovementByDevice = movements
                .GroupBy(movement => movement.Device)
                .ToDictionary(group => group.Key, group => group.Max(movement => movement.Date));

            foreach (var userInDevice in userInDevices)
            {
                // The enrollment flags are stored as integers; only exactly 1 becomes true, and 0
                // or any other value becomes false.
                result.Add(new EmployeeTerminalReportRow
                {
                    IdEmployee = employeeId,
                    IdDevice = userInDevice.Id_Device,
                    HasPassword = userInDevice.HasPassword == 1,
                    HasCard = userInDevice.HasCard == 1,
                    HasFingerPrint = userInDevice.HasFingerPrint == 1,
                    HasFace = userInDevice.HasFace == 1,
                    HasPalm = userInDevice.HasPalm == 1,
                    HasFaceVisibleLight = userInDevice.HasFaceVisibleLight == 1,
                    HasBiophoto = userInDevice.HasBiophoto == 1,
                    LastMovementDate = lastMovementByDevice.TryGetValue(userInDevice.Id_Device, out var lastMovementDate)
                        ? lastMovementDate
                        : null
                });
            }
        }

        return result;
    }

    /// <summary>
    /// Looks the month up with a linear search of MonthDto rows; if no row matches, the number
    /// itself is returned as text, so an unmatched 13 gives "13". The other Resolve helpers use the
    /// same fallback.
    /// </summary>
    public static string ResolveMonthName(int month) =>
        MonthDto.GetData().FirstOrDefault(row => row.Month == month)?.Name ?? month.ToString();

    public static string ResolveContingentCalcValueName(int calcValues) =>
        ContingentCalcValuesDto.GetData().FirstOrDefault(row => row.CalcValues == calcValues)?.Name ?? calcValues.ToString();

    public static string ResolveContingentPeriodName(int period) =>
        ContingentPeriodDto.GetData().FirstOrDefault(row => row.Period == period)?.Name ?? period.ToString();

    public static string ResolveContingentDaysOrHoursName(int daysOrHours) =>
        ContingentDaysOrHoursDto.GetData().FirstOrDefault(row => row.DaysOrHours == daysOrHours)?.Name ?? daysOrHours.ToString();

    /// <summary>
    /// Only 1 maps to "Mensal"; every other value, including 0 or an unknown code, yields
    /// "Semanal".
    /// </summary>
    public static string ResolveWorkRegimePeriodName(int periodType) =>
        periodType == 1 ? "Mensal" : "Semanal";

    /// <summary>
    /// Shared wrapper for the batch loaders. The delegate receives distinct IDs, for example [A, A,
    /// B] becomes [A, B], and the result list is returned as the delegate builds it.
    /// </summary>
    private static List<T> Query<T>(
        ILogicContext logic,
        IReadOnlyList<System.Guid> employeeIds,
        System.Func<IReadOnlyList<System.Guid>, List<T>> load)
    {
        // Returning early means load is never called with an empty ID list, so no query with an
        // empty IN condition is issued.
        if (employeeIds.Count == 0)
            return new List<T>();

        return load(employeeIds.Distinct().ToList());
    }
}
