/*
 * Gathers an employee with its department, city, profile, user and role DTOs, the lookup lists,
 * the selected-id lists and the bindable collections of per-employee records into one view object.
 * The read-only properties in the derived region forward or format fields of Employee. They turn
 * integer codes into localized text from Resx and compute years from the decrypted dates.
 * SelectedRoleId maps a nullable Guid onto Role and creates Role when it is first set. ProfileName
 * picks between an automatic-scale label, the profile name and ScaleServiceName, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Dtos.Aggregates;

public partial class EmployeeAggregateDto
{
    public Boolean EmployeeMine { get; set; } = false;
    public Boolean IsNew { get; set; } = false;
    public EmployeeDto? Employee { get; set; }
    public DepartmentDto? Department { get; set; }
    public CityDto? City { get; set; }
    public ProfileDto? Profile { get; set; }
    public UserDto? User { get; set; }
    public RoleDto? Role { get; set; }
    /// <summary>
    /// The getter treats a missing Role and an IdRoles of Guid.Empty alike as no selection and
    /// returns null. The setter creates Role on demand and stores null as Guid.Empty. So setting
    /// null and reading back gives null again, while a set Guid reads back unchanged.
    /// </summary>
    public Guid? SelectedRoleId
    {
        get => (Role != null && Role.IdRoles != Guid.Empty) ? Role.IdRoles : null;
        set => (Role ??= new RoleDto()).IdRoles = value ?? Guid.Empty;
    }
    /// <summary>
    /// The null-forgiving default leaves these lookup lists null despite their non-nullable type,
    /// so they must be assigned before anything enumerates them; UserDepartmentTreeValues on the
    /// next line starts as an empty list instead.
    /// </summary>
    public List<DepartmentDto> UserDepartmentList { get; set; } = default!;
    public List<string> UserDepartmentTreeValues { get; set; } = new();
    public List<ReasonDto> UserReasonList { get; set; } = default!;
    public List<SectorDto> UserSectorList { get; set; } = default!;
    public List<ScaleServiceDto> UserScaleServiceList { get; set; } = default!;
    public List<DeviceDto> UserDeviceList { get; set; } = default!;

    /// <summary>
    /// The selected-id lists and both password fields start empty rather than null, so they can be
    /// read or appended to without setup.
    /// </summary>
    public List<Guid> UserSelectedDeviceIds { get; set; } = new List<Guid>();
    public List<Guid> UserSelectedReasonIds { get; set; } = new List<Guid>();
    public List<Guid> UserSelectedSectorIds { get; set; } = new List<Guid>();
    public List<Guid> UserSelectedScaleIds { get; set; } = new List<Guid>();
    public String UserNewPassword { get; set; } = String.Empty;
    public String UserConfirmPassword { get; set; } = String.Empty;


    public EmployeeParameterSettings EmployeeParameters { get; set; } = new();

    #region Especializadas
    /// <summary>
    /// BindingList raises ListChanged when items are added or removed, so views bound to these
    /// collections refresh when a collection's contents change.
    /// </summary>
    public BindingList<EmployeeContractDto> EmployeeContractList { get; set; } = new BindingList<EmployeeContractDto>();
    public BindingList<EmployeeContingentDto> EmployeeContingentList { get; set; } = new BindingList<EmployeeContingentDto>();
    public BindingList<EmployeeContingentValueDto> EmployeeContingentValueList { get; set; } = new BindingList<EmployeeContingentValueDto>();
    public BindingList<EmployeeTypeExtraHourDto> EmployeeTypeExtraHourList { get; set; } = new BindingList<EmployeeTypeExtraHourDto>();
    public BindingList<EmployeeWorkCityDto> EmployeeWorkCityList { get; set; } = new BindingList<EmployeeWorkCityDto>();
    public BindingList<EmployeeSuperiorDto> EmployeeSuperiorList { get; set; } = new BindingList<EmployeeSuperiorDto>();
    public BindingList<VacationResumeDto> VacationResumeList { get; set; } = new BindingList<VacationResumeDto>();
    public BindingList<EmployeeNotAllowVacationDto> EmployeeNotAllowVacationList { get; set; } = new BindingList<EmployeeNotAllowVacationDto>();
    public BindingList<EmployeeProfileDto> EmployeeProfileList { get; set; } = new BindingList<EmployeeProfileDto>();
    public String ScaleServiceName { get; set; } = String.Empty;
    public BindingList<EmployeeScaleServiceDto> EmployeeScaleServiceList { get; set; } = new BindingList<EmployeeScaleServiceDto>();
    public BindingList<HourPackageDto> HourPackageList { get; set; } = new BindingList<HourPackageDto>();
    public BindingList<HourPackageManualAdjustmentDto> HourPackageManualAdjustmentList { get; set; } = new BindingList<HourPackageManualAdjustmentDto>();
    public BindingList<EmployeeAutomaticInOutDto> EmployeeAutomaticInOutList { get; set; } = new BindingList<EmployeeAutomaticInOutDto>();
    public BindingList<EmployeeWorkRegimeDto> EmployeeWorkRegimeList { get; set; } = new BindingList<EmployeeWorkRegimeDto>();
    public BindingList<EmployeeZoneDto> EmployeeZoneList { get; set; } = new BindingList<EmployeeZoneDto>();
    public BindingList<EmployeeTaskManagementDto> EmployeeTaskManagementList { get; set; } = new BindingList<EmployeeTaskManagementDto>();
    public BindingList<EmployeeDocumentTypeDto> EmployeeDocumentTypeList { get; set; } = new BindingList<EmployeeDocumentTypeDto>();
    public BindingList<EmployeeSalaryDto> EmployeeSalaryList { get; set; } = new BindingList<EmployeeSalaryDto>();
    
    public BindingList<DocumentDto> DocumentList { get; set; } = new BindingList<DocumentDto>();
    public BindingList<AptitudeExamEmployeeDto> AptitudeExamEmployeeList { get; set; } = new BindingList<AptitudeExamEmployeeDto>();
    public BindingList<EmployeeCareerFunctionDto> EmployeeCareerFunctionList { get; set; } = new BindingList<EmployeeCareerFunctionDto>();
    public BindingList<EmployeeOperationalSkillDto> EmployeeOperationalSkillList { get; set; } = new BindingList<EmployeeOperationalSkillDto>();
    public BindingList<EmployeeSkillDto> EmployeeSkillList { get; set; } = new BindingList<EmployeeSkillDto>();
    public BindingList<EmployeeBenefitDto> EmployeeBenefitList { get; set; } = new BindingList<EmployeeBenefitDto>();
    public BindingList<EmployeeResponsibilityDto> EmployeeResponsibilityList { get; set; } = new BindingList<EmployeeResponsibilityDto>();
    public BindingList<TrainingDto> TrainingList { get; set; } = new BindingList<TrainingDto>();
    public BindingList<RfidCardDto> RfidCardList { get; set; } = new BindingList<RfidCardDto>();
    public BindingList<EmployeeQRCodeDto> EmployeeQRCodeList { get; set; } = new BindingList<EmployeeQRCodeDto>();
    public BindingList<PlateDto> PlateList { get; set; } = new BindingList<PlateDto>();
    public BindingList<TagDto> TagList { get; set; } = new BindingList<TagDto>();
    public BindingList<GroupDto> GroupList { get; set; } = new BindingList<GroupDto>();
    public BindingList<AiEmployeeAllowedScheduleDto> AiEmployeeAllowedScheduleList { get; set; } = new BindingList<AiEmployeeAllowedScheduleDto>();
    public BindingList<AiEmployeeParameterDto> AiEmployeeParameterList { get; set; } = new BindingList<AiEmployeeParameterDto>();

    #endregion

    #region Derivados
    /// <summary>
    /// IdEmployees is the only derived member that tolerates a null Employee, returning Guid.Empty
    /// in that case.
    /// </summary>
    [Key]
    public Guid IdEmployees => Employee?.IdEmployees ?? Guid.Empty;
    /// <summary>
    /// This and the other forwarding properties dereference Employee without a null check, so they
    /// may be read only once Employee is assigned; the ! on some of them only silences the nullable
    /// warning and adds no check.
    /// </summary>
    public Int32 Number => Employee.Number;
    public String Name => Employee.Name;
    public String Initials => Employee.Initials;
    public String RhEmployeeNumber => Employee.RhEmployeeNumber;
    public String CompanyMobilePhoneDecrypt => Employee.CompanyMobilePhoneDecrypt;
    public String CompanyPhoneDecrypt => Employee.CompanyPhoneDecrypt;
    public String CompanyEmailDecrypt => Employee.CompanyEmailDecrypt;
    public String PhotoUrl => Employee.PhotoUrl;
    public String NotesDecrypt => Employee.NotesDecrypt;

    /// <summary>
    /// Only a Gender of 0 maps to Male; every other value, for example 1 or 5, maps to Female.
    /// </summary>
    public String GenderDisplay => Employee!.Gender == 0 ? Resx.Male : Resx.Female;

    /// <summary>
    /// Codes 0 to 5 map to localized labels, and any other code, such as 7 or -1, yields an empty
    /// string rather than an error.
    /// </summary>
    public String MaritalStatusDisplay => Employee.MaritalStatus switch
    {
        0 => Resx.Single,
        1 => Resx.Married,
        2 => Resx.Divorced,
        3 => Resx.Widowed,
        4 => Resx.UnmarriedPartners,
        5 => Resx.Separate,
        _ => String.Empty,
    };
    /// <summary>
    /// ToShortDateString formats with the current culture, so the same date displays differently
    /// per culture.
    /// </summary>
    public String DateBirthDisplay => Employee.DateBirthDecrypt.ToShortDateString();
    /// <summary>
    /// Age is the number of whole years from the decrypted birth date to the local current date.
    /// </summary>
    public Int32 Age => CalculateYearsToDate(Employee!.DateBirthDecrypt);

    public String JoinDateDisplay => Employee.JoinDateDecrypt.ToShortDateString();
    /// <summary>
    /// Service years use the same whole-year rule as Age, applied to the decrypted join date.
    /// </summary>
    public Int32 CompanyWorkYears => CalculateYearsToDate(Employee!.JoinDateDecrypt);
    public String AddressDecrypt => Employee.AddressDecrypt;
    public String PostalCodeDecrypt => Employee.PostalCodeDecrypt;
    public String PersonalHousePhoneDecrypt => Employee.PersonalHousePhoneDecrypt;
    public String PersonalMobilePhoneDecrypt => Employee.PersonalMobilePhoneDecrypt;
    public String PersonalEmailDecrypt => Employee.PersonalEmailDecrypt;
    public String FiscalNumberDecrypt => Employee.FiscalNumberDecrypt;
    public String IdentityTicketDecrypt => Employee.IdentityTicketDecrypt;
    public String IdentityTicketDateDisplay => Employee.IdentityTicketDateDecrypt.ToShortDateString();
    public String PassportNumberDecrypt => Employee.PassportNumberDecrypt;
    /// <summary>
    /// Enable true shows the localized Yes, false shows No.
    /// </summary>
    public String EnableDisplay => Employee!.Enable ? Resx.Yes : Resx.No;
    /// <summary>
    /// A null or empty Password shows Unavailable; any other value, even whitespace, shows
    /// Available.
    /// </summary>
    public String PasswordAvailability => !String.IsNullOrEmpty(Employee.Password) ? Resx.Available : Resx.Unavailable;
    public String RfidCardAvailability => Resx.Unavailable;
    public String FingerPrintAvailability => Resx.Unavailable;
    public String BloodTypeDecrypt => Employee.BloodTypeDecrypt;
    public String EmergencyName1Decrypt => Employee.EmergencyName1Decrypt;
    public String EmergencyPhone1Decrypt => Employee.EmergencyPhone1Decrypt;
    public String EmergencyName2Decrypt => Employee.EmergencyName2Decrypt;
    public String EmergencyPhone2Decrypt => Employee.EmergencyPhone2Decrypt;
    /// <summary>
    /// DepartmentName and CityName dereference Department and City directly, so those must be
    /// assigned before these are read.
    /// </summary>
    public String DepartmentName => Department.Name;
    public String CityName => City.Name;
    public String NationalityName => CityName; // Placeholder
    public String CountryName => CityName; // Placeholder
    public String IdentityTicketCityName => CityName; // Placeholder
    public String PassportCountryName => CityName; // Placeholder
    /// <summary>
    /// When set, this flag overrides every other source of ProfileName.
    /// </summary>
    public Boolean HasAutomaticScale { get; set; }
    public String ProfileName
    {
        get
        {
            // ✅ PRIORIDAD 1: Si hay escala automática, mostrar su nombre usando los resources
            if (HasAutomaticScale)
            {
                return track.resources.Resources.Localization.Resx.AutomaticScale;
            }

            // ✅ PRIORIDAD 2: Escala de perfil activa (Profile)
            var profileName = Profile?.Name;
            // A whitespace-only profile name counts as absent. For example, with HasAutomaticScale
            // false and Profile.Name "  ", the getter falls through and returns ScaleServiceName.
            if (!String.IsNullOrWhiteSpace(profileName))
            {
                return profileName;
            }

            // ✅ PRIORIDAD 3: ScaleServiceName (puede contener perfil o escala automática)
            return ScaleServiceName ?? String.Empty;
        }
    }
    #endregion

    /// <summary>
    /// Counts whole years elapsed from date up to the local current date. It subtracts the calendar
    /// years, then takes one off if this year's anniversary has not arrived yet. A date later than
    /// now gives zero or a negative count.
    /// </summary>
    private static Int32 CalculateYearsToDate(DateTime date)
    {
        var years = (Int32)(DateTime.Now.Year - date.Year);
        // Example: for a date on 15 August, a check on 14 August of a year 24 later fails on the
        // day comparison and gives 23. Someone born on 29 February reaches the next year on 1
        // March in non-leap years.
        if (DateTime.Now.Month < date.Month || (DateTime.Now.Month == date.Month && DateTime.Now.Day < date.Day))
        {
            years--;
        }

        return years;
    }
}
