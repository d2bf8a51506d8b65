/*
 * Holds the cached lookup tables as a plain set of lists, one per entity type, with no logic of
 * its own. Each list is created empty with the object, so code that reads a table before it is
 * loaded sees zero rows rather than null. The public setters let a loader or an editing page swap
 * in a whole new list at once.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// The lookup tables cached for a session: each list holds every row of its table, loaded by
    /// Logic.LoadParameters, and some are refreshed by the pages that edit them.
    /// </summary>
    public class AuxiliarTablesDto
    {
        /// <summary>
        /// The initializers cover only the state right after construction. A setter may assign
        /// null, so after a reload readers depend on the loader handing over a list.
        /// </summary>
        public List<AcademicDegreeDto> AcademicDegrees { get; set; } = new List<AcademicDegreeDto>();
        public List<AlertsEmailTemplateDto> AlertsEmailTemplates { get; set; } = new List<AlertsEmailTemplateDto>();
        public List<AlertsTypeDto> AlertsTypes { get; set; } = new List<AlertsTypeDto>();
        public List<AptitudeExamDto> AptitudeExams { get; set; } = new List<AptitudeExamDto>();
        public List<BenefitDto> Benefits { get; set; } = new List<BenefitDto>();
        public List<BreakTypeDto> BreakTypes { get; set; } = new List<BreakTypeDto>();
        public List<BreakDto> Breaks { get; set; } = new List<BreakDto>();
        public List<CareerFunctionDto> CareerFunctions { get; set; } = new List<CareerFunctionDto>();
        public List<CityDto> Cities { get; set; } = new List<CityDto>();
        public List<CloudServiceTypeDto> CloudServiceTypes { get; set; } = new List<CloudServiceTypeDto>();
        public List<ContingentDto> Contingents { get; set; } = new List<ContingentDto>();
        public List<ContractDto> Contracts { get; set; } = new List<ContractDto>();
        public List<CostCenterDto> CostCenters { get; set; } = new List<CostCenterDto>();
        public List<CountryDto> Countries { get; set; } = new List<CountryDto>();
        public List<DepartmentDto> Departments { get; set; } = new List<DepartmentDto>();
        public List<DeviceTypeBrandDto> DeviceTypeBrands { get; set; } = new List<DeviceTypeBrandDto>();
        public List<DeviceTypeModelDto> DeviceTypeModels { get; set; } = new List<DeviceTypeModelDto>();
        public List<DeviceDto> Devices { get; set; } = new List<DeviceDto>();
        public List<DocumentTypeDto> DocumentTypes { get; set; } = new List<DocumentTypeDto>();
        public List<EmployeeWorkCityDto> EmployeeWorkCities { get; set; } = new List<EmployeeWorkCityDto>();
        public List<EmployeeDto> Employees { get; set; } = new List<EmployeeDto>();
        public List<ExpenseTypeDto> ExpenseTypes { get; set; } = new List<ExpenseTypeDto>();
        public List<FunctionDto> Functions { get; set; } = new List<FunctionDto>();
        public List<GroupDto> Groups { get; set; } = new List<GroupDto>();
        public List<HolidayDto> Holidays { get; set; } = new List<HolidayDto>();
        public List<HourPackageReasonConfigurationDto> HourPackageReasonConfigurations { get; set; } = new List<HourPackageReasonConfigurationDto>();
        public List<LeaveTypeDto> LeaveTypes { get; set; } = new List<LeaveTypeDto>();
        public List<MaterialRequestOptionDto> MaterialRequestOptions { get; set; } = new List<MaterialRequestOptionDto>();
        public List<MovimentDirectionDto> MovimentDirections { get; set; } = new List<MovimentDirectionDto>();
        public List<MovimentReasonDto> MovimentReasons { get; set; } = new List<MovimentReasonDto>();
        public List<MovimentTypeDto> MovimentTypes { get; set; } = new List<MovimentTypeDto>();
        public List<NationalityDto> Nationalities { get; set; } = new List<NationalityDto>();
        public List<NewTypeDto> NewTypes { get; set; } = new List<NewTypeDto>();
        public List<OperationalRequirementDto> OperationalRequirements { get; set; } = new List<OperationalRequirementDto>();
        public List<ProfileDto> Profiles { get; set; } = new List<ProfileDto>();
        public List<ReasonDto> Reasons { get; set; } = new List<ReasonDto>();
        public List<ResponsibilityDto> Responsibilities { get; set; } = new List<ResponsibilityDto>();
        public List<RoleDto> Roles { get; set; } = new List<RoleDto>();
        public List<SalaryTypeDto> SalaryTypes { get; set; } = new List<SalaryTypeDto>();
        public List<ScaleRuleDto> ScaleRules { get; set; } = new List<ScaleRuleDto>();
        /// <summary>
        /// The property name does not follow its element type's name: ScalesServices holds
        /// ScaleServiceDto.
        /// </summary>
        public List<ScaleServiceDto> ScalesServices { get; set; } = new List<ScaleServiceDto>();
        public List<ScheduleDto> Schedules { get; set; } = new List<ScheduleDto>();
        public List<SectorDto> Sectors { get; set; } = new List<SectorDto>();
        public List<SkillDto> Skills { get; set; } = new List<SkillDto>();
        public List<TaskManagementProfileDto> TaskManagementProfiles { get; set; } = new List<TaskManagementProfileDto>();
        public List<TaskManagementUnitDto> TaskManagementUnits { get; set; } = new List<TaskManagementUnitDto>();
        public List<TaskManagementDto> TaskManagements { get; set; } = new List<TaskManagementDto>();
        public List<TypeExtraHourDto> TypeExtraHours { get; set; } = new List<TypeExtraHourDto>();
        public List<UserDto> Users { get; set; } = new List<UserDto>();
        public List<VacationTypeDto> VacationTypes { get; set; } = new List<VacationTypeDto>();
        public List<ZoneDto> Zones { get; set; } = new List<ZoneDto>();
    }
}
