/*
 * Plain data holders for the report screens and exports. Each class is a row or result shape with
 * settable properties and no behaviour beyond default values. The one exception is
 * EmployeesCustomExportReportViewModel, whose read-only properties decrypt stored strings when
 * read. Most rows repeat the same leading employee fields (IdEmployee, Number, Name, a department
 * text and RhEmployeeNumber). Strings default to empty and lists to new instances, so a new row
 * can be bound or serialized without null checks, apart from MealAllowanceReportViewModel's lists
 * and the nullable fields. Durations and percentages are mostly carried as preformatted strings
 * rather than numeric types.
 */
using System;
using System.Collections.Generic;
using track.application.Interfaces;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One row per employee for the absence grid: Days holds the per-day cells, and the three
    /// trailing strings are summary columns already formatted for display.
    /// </summary>
    public class AbsenceReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public List<AbsenceReportDaysViewModel> Days { get; set; } = new List<AbsenceReportDaysViewModel>();
        /// <summary>
        /// These defaults are display text, not numbers. A row whose values are never set shows "0"
        /// vacancies and "00:00" for both absence totals rather than a blank cell, so code that
        /// parses them back must accept that colon-separated form.
        /// </summary>
        public string Vacancies { get; set; } = "0";
        public string InjustAbsences { get; set; } = "00:00";
        public string JustAbsences { get; set; } = "00:00";
    }

    /// <summary>
    /// Flat row for absences grouped by Reason; every measure, Days included, is a string set by
    /// whoever fills the row, and all of them default to empty rather than to zero.
    /// </summary>
    public class AbsenceTypeReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Reason { get; set; } = string.Empty;
        public string EntireDays { get; set; } = string.Empty;
        public string AbsenceDays { get; set; } = string.Empty;
        public string AbsenceTime { get; set; } = string.Empty;
        public string Days { get; set; } = string.Empty;
    }

    /// <summary>
    /// Carries the absenteeism rows together with one totals object; both properties start
    /// non-null, so a report with no rows yields an empty Items list and zero totals.
    /// </summary>
    public class AbsenteeismReportResult
    {
        public List<AbsenteeismReportViewModel> Items { get; set; } = new List<AbsenteeismReportViewModel>();
        public AbsenteeismTotalsDto Totals { get; set; } = new AbsenteeismTotalsDto();
    }

    /// <summary>
    /// The totals are TimeSpan values starting at TimeSpan.Zero, so they can be accumulated with +
    /// directly, while TotalAbsenteeism is a formatted percentage string that starts as "0%".
    /// </summary>
    public class AbsenteeismTotalsDto
    {
        public TimeSpan TotalMinHours { get; set; } = TimeSpan.Zero;
        public TimeSpan TotalAbsences { get; set; } = TimeSpan.Zero;
        public TimeSpan TotalFault { get; set; } = TimeSpan.Zero;
        public string TotalAbsenteeism { get; set; } = "0%";
    }

    /// <summary>
    /// Per-employee absenteeism row; unlike AbsenteeismTotalsDto, every value here, the percentage
    /// included, is a preformatted string defaulting to empty.
    /// </summary>
    public class AbsenteeismReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string DaysWork { get; set; } = string.Empty;
        public string MinWorkHours { get; set; } = string.Empty;
        public string Absences { get; set; } = string.Empty;
        public string TotalFaults { get; set; } = string.Empty;
        public string Absenteeism { get; set; } = string.Empty;
    }

    /// <summary>
    /// Per-employee worked-hours row: Days carries the per-day cells, and the three totals are
    /// display strings defaulting to empty.
    /// </summary>
    public class DaysHoursReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public List<DaysHoursReportViewModelDaysViewModel> Days { get; set; } = new List<DaysHoursReportViewModelDaysViewModel>();
        public string MinWorkHours { get; set; } = string.Empty;
        public string TotalWorkHours { get; set; } = string.Empty;
        public string TotalExtraHours { get; set; } = string.Empty;
    }

    public partial class DynamicExportReportViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// The class is partial and implements IHasEmployeeDisplayInfo, so it can be passed
        /// wherever that interface is expected; it flattens employee, company, absence, vacation
        /// and movement columns into one row shape.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string EmployeeNumber { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string EmployeeDepartmentName { get; set; } = string.Empty;
        public string EmployeeDepartmentCode { get; set; } = string.Empty;
        public string EmployeeCompanyNumber { get; set; } = string.Empty;
        public string EmployeeCompanyName { get; set; } = string.Empty;
        public string EntityType { get; set; } = string.Empty;
        public string EntityTypeText { get; set; } = string.Empty;
        /// <summary>
        /// The three dates are not nullable and default to DateTime.MinValue, so an unset date can
        /// only be detected by comparing it with MinValue.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.MinValue;
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
        public string Code { get; set; } = string.Empty;
        public string Abbreviation { get; set; } = string.Empty;
        public string AbsenceName { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// Quantity is nullable, so "no quantity" (null) is distinct from a zero TimeSpan;
        /// ExportedInDays and AbsenceNumberDays are separate fields that default to false and 0.
        /// </summary>
        public TimeSpan? Quantity { get; set; }
        public bool ExportedInDays { get; set; }
        public int AbsenceNumberDays { get; set; }
        public int ProcessedYear { get; set; }
        public string AbsenceMealAllowance { get; set; } = string.Empty;
        public string VacationMealAllowance { get; set; } = string.Empty;
        public string VacationPeriod { get; set; } = string.Empty;
        public string EmployeeSuperior { get; set; } = string.Empty;
        /// <summary>
        /// MovementType is a non-nullable Guid and so defaults to Guid.Empty, whereas the entry and
        /// exit timestamps below are nullable and default to null.
        /// </summary>
        public Guid MovementType { get; set; }
        public DateTime? EntryDateTime { get; set; }
        public DateTime? ExitDateTime { get; set; }
        public string DeviceCode { get; set; } = string.Empty;
        public string DeviceNumber { get; set; } = string.Empty;
        public string TaskName { get; set; } = string.Empty;
        public string TaskNumber { get; set; } = string.Empty;
        public string MovementTypeSap { get; set; } = string.Empty;
        public string MovementWorkCode { get; set; } = string.Empty;
        public string MovementTypeNumeric { get; set; } = string.Empty;
        /// <summary>
        /// EntryMovementId and ExitMovementId are independent nullable ids, so a row can reference
        /// an entry without an exit, or the reverse.
        /// </summary>
        public Guid? EntryMovementId { get; set; }
        public Guid? ExitMovementId { get; set; }
    }

    public class EmployeeReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DateBirth { get; set; } = string.Empty;
        public string IdentityTicket { get; set; } = string.Empty;
        public string FiscalNumber { get; set; } = string.Empty;
        public string SocialSecurity { get; set; } = string.Empty;
        public string PersonalHousePhone { get; set; } = string.Empty;
    }

    /// <summary>
    /// DateBirth is a DateTime here, whereas EmployeeReportViewModel and
    /// EmployeesCustomExportReportViewModel keep it as a string.
    /// </summary>
    public class BirthdaysReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public DateTime DateBirth { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }

    /// <summary>
    /// One movement per row, identified by employee and Date; MtName, Justification and DeviceName
    /// are plain display text.
    /// </summary>
    public class EmployeeMovimentsReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string MtName { get; set; } = string.Empty;
        public string Justification { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
    }

    /// <summary>
    /// The key here is spelled IdEmployees, unlike the IdEmployee used by the other rows, so any
    /// name-based mapping must use this spelling; Total is a float.
    /// </summary>
    public class EmployeeSalaryReportViewModel
    {
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public float Total { get; set; }
    }

    public class EmployeesCustomExportReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Gender { get; set; } = string.Empty;
        public string MaritalStatus { get; set; } = string.Empty;
        public string DateBirth { get; set; } = string.Empty;
        /// <summary>
        /// Computed on every read: the stored DateBirth string is passed to CryptorEngine.Decrypt
        /// and the result to Conversions.GetDateTime. Nothing is cached, so each access repeats
        /// both calls, and any exception they throw surfaces at the read itself, for instance while
        /// the row is being serialized.
        /// </summary>
        public DateTime DateBirthDecrypt { get { return track.domain.Helpers.Conversions.GetDateTime(track.domain.Helpers.CryptorEngine.Decrypt(DateBirth)); } }
        public int Age { get; set; }
        public string JoinDate { get; set; } = string.Empty;
        /// <summary>
        /// Uses the same decrypt-then-convert chain as DateBirthDecrypt, applied to JoinDate.
        /// </summary>
        public DateTime JoinDateDecrypt { get { return track.domain.Helpers.Conversions.GetDateTime(track.domain.Helpers.CryptorEngine.Decrypt(JoinDate)); } }
        public int YearsService { get; set; }
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string IdentityTicket { get; set; } = string.Empty;
        /// <summary>
        /// The string-typed Decrypt properties return the decrypted text directly, and the raw
        /// property keeps the value that is handed to Decrypt, so setters must receive data in that
        /// stored form.
        /// </summary>
        public string IdentityTicketDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(IdentityTicket); } }
        public string IdentityTicketDate { get; set; } = string.Empty;
        /// <summary>
        /// Uses the same decrypt-then-convert chain as DateBirthDecrypt, applied to
        /// IdentityTicketDate.
        /// </summary>
        public DateTime IdentityTicketDateDecrypt { get { return track.domain.Helpers.Conversions.GetDateTime(track.domain.Helpers.CryptorEngine.Decrypt(IdentityTicketDate)); } }
        public string FiscalNumber { get; set; } = string.Empty;
        public string FiscalNumberDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(FiscalNumber); } }
        public string SocialSecurity { get; set; } = string.Empty;
        public string SocialSecurityDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(SocialSecurity); } }
        public string AcademicDegreeName { get; set; } = string.Empty;
        public string NationalityName { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string AddressDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(Address); } }
        public string PostalCode { get; set; } = string.Empty;
        public string PostalCodeDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(PostalCode); } }
        public string CityName { get; set; } = string.Empty;
        public string CompanyMobilePhone { get; set; } = string.Empty;
        public string CompanyMobilePhoneDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(CompanyMobilePhone); } }
        public string CompanyEmail { get; set; } = string.Empty;
        public string CompanyEmailDecrypt { get { return track.domain.Helpers.CryptorEngine.Decrypt(CompanyEmail); } }
        public string Training { get; set; } = string.Empty;
        public string ContractName { get; set; } = string.Empty;
        /// <summary>
        /// ContractDate has no decrypting companion and is used exactly as stored, unlike ExitDate
        /// just below it.
        /// </summary>
        public string ContractDate { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string ExitDate { get; set; } = string.Empty;
        /// <summary>
        /// Uses the same decrypt-then-convert chain as DateBirthDecrypt, applied to ExitDate.
        /// </summary>
        public DateTime ExitDateDecrypt { get { return track.domain.Helpers.Conversions.GetDateTime(track.domain.Helpers.CryptorEngine.Decrypt(ExitDate)); } }
        /// <summary>
        /// Vacations, HoursPackage and Salary are doubles that default to 0, not display strings.
        /// </summary>
        public double Vacations { get; set; }
        public double HoursPackage { get; set; }
        public double Salary { get; set; }
    }

    /// <summary>
    /// Detail row with already converted types: JoinDate, DateBirth and IdentityTicketDate are
    /// DateTime values defaulting to MinValue, unlike the string fields of
    /// EmployeesCustomExportReportViewModel.
    /// </summary>
    public class EmployeesDetailReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime JoinDate { get; set; } = DateTime.MinValue;
        public int CompanyWorkYears { get; set; }
        public string CompanyEmail { get; set; } = string.Empty;
        public string CompanyPhone { get; set; } = string.Empty;
        public string CompanyMobilePhone { get; set; } = string.Empty;
        public string Gender { get; set; } = string.Empty;
        public DateTime DateBirth { get; set; } = DateTime.MinValue;
        public int Age { get; set; }
        public string NationalityName { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string PostalCode { get; set; } = string.Empty;
        public string CityName { get; set; } = string.Empty;
        public string CountryName { get; set; } = string.Empty;
        public string PersonalHousePhone { get; set; } = string.Empty;
        public string PersonalMobilePhone { get; set; } = string.Empty;
        public string PersonalEmail { get; set; } = string.Empty;
        public string FiscalNumber { get; set; } = string.Empty;
        public string IdentityTicket { get; set; } = string.Empty;
        public DateTime IdentityTicketDate { get; set; } = DateTime.MinValue;
        public string IdentityTicketCityName { get; set; } = string.Empty;
        public string PassportNumber { get; set; } = string.Empty;
        public string PassportCountryName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string RfidCard { get; set; } = string.Empty;
        public string FingerPrint { get; set; } = string.Empty;
        public string BloodType { get; set; } = string.Empty;
        public string EmergencyName1 { get; set; } = string.Empty;
        public string EmergencyPhone1 { get; set; } = string.Empty;
        public string EmergencyName2 { get; set; } = string.Empty;
        public string EmergencyPhone2 { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
        /// <summary>
        /// Enable defaults to false, so a row built without setting it reads as disabled.
        /// </summary>
        public bool Enable { get; set; }
    }

    /// <summary>
    /// Schedule row whose hour and day columns are display strings defaulting to empty.
    /// </summary>
    public class EmployeesSchedulesReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string ScheduleName { get; set; } = string.Empty;
        public string ScheduleHours { get; set; } = string.Empty;
        public string ScheduleBreakHours { get; set; } = string.Empty;
        public string ScheduleWorkHours { get; set; } = string.Empty;
        public string ScheduleEfectiveDays { get; set; } = string.Empty;
    }

    /// <summary>
    /// Unlike the other lists in this file, Employees and Rows have no initializer and stay null
    /// until assigned, so readers must assign them or check for null first.
    /// </summary>
    public class MealAllowanceReportViewModel
    {
        public List<MealAllowanceEmployeesReportViewModel> Employees { get; set; }
        public List<MealAllowanceRowsReportViewModel> Rows { get; set; }
    }

    public class MealAllowanceEmployeesReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        /// <summary>
        /// TotalDiscounts and TotalCredit are plain integers defaulting to 0.
        /// </summary>
        public int TotalDiscounts { get; set; }
        public int TotalCredit { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
    }
}
