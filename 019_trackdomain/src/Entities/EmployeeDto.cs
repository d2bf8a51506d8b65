using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Enums;
using track.domain.Helpers;
using System.Data;

namespace track.domain.Entities
{
    [TableName("Employees")]
    public class EmployeeDto
    {
        [Key]
        public Guid IdEmployees { get; set; }
        public DateTime A1 { get; set; }
        public string ActiveDirName { get; set; }
        public string AddressDecrypt { get; set; }
        public bool AllowAllDocumentsType { get; set; }
        public int AllowAllTasks { get; set; }
        public int AllowAllZones { get; set; }
        public string Auxiliar { get; set; }
        public string BloodTypeDecrypt { get; set; }
        public Guid City { get; set; }
        public string Code { get; set; }
        public string CompanyEmailDecrypt { get; set; }
        public string CompanyMobilePhone { get; set; }
        public string CompanyMobilePhoneDecrypt { get; set; }
        public string CompanyName { get; set; }
        public string CompanyNameDecrypt { get; set; }
        public string CompanyNumber { get; set; }
        public string CompanyPhoneDecrypt { get; set; }
        public Guid Country { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DateBirth { get; set; }
        public DateTime DateBirthDecrypt { get; set; }
        public int Deficiency { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeletedAt { get; set; }
        public int DependenceNumberDecrypt { get; set; }
        public string DeviceName { get; set; }
        public string DeviceNumber { get; set; }
        public int DevicePrivilege { get; set; }
        public int DifferentPackageHoursConfigurations { get; set; }
        public int DifferentParameters { get; set; }
        public string DifferentTypeExtraHours { get; set; }
        public string Dislocated { get; set; }
        public string EmergencyName1Decrypt { get; set; }
        public string EmergencyName2Decrypt { get; set; }
        public string EmergencyPhone1Decrypt { get; set; }
        public string EmergencyPhone2Decrypt { get; set; }
        public string EmployeeGroup { get; set; }
        public string EmployeeGroupDescription { get; set; }
        public string EmployeeSubgroup { get; set; }
        public string EmployeeSubgroupDescription { get; set; }
        public bool Enable { get; set; }
        public DateTime ExitDateDecrypt { get; set; }
        public string ExternalId { get; set; }
        public string FiscalNumberDecrypt { get; set; }
        public bool FixedCostCenter { get; set; }
        public int Gender { get; set; }
        public string GenerateRandomQrcode { get; set; }
        public bool HasAccess { get; set; }
        public int HoursPackage { get; set; }
        public string HumanResourcesArea { get; set; }
        public string HumanResourcesAreaDescription { get; set; }
        public string HumanResourcesSubarea { get; set; }
        public string HumanResourcesSubareaDescription { get; set; }
        [NotMapped]
        public Guid Id { get { return IdEmployees; } set { IdEmployees = value; } }
        public Guid IdAcademicDegree { get; set; }
        public Guid IdCompany { get; set; }
        public Guid IdCostCenter { get; set; }
        public Guid IdDepartment { get; set; }
        public DataRow IdEmployee { get; set; }
        public string IdentityTicketCity { get; set; }
        public DateTime IdentityTicketDateDecrypt { get; set; }
        public string IdentityTicketDecrypt { get; set; }
        public Guid IdLeaveType { get; set; }
        public Guid IdProfile { get; set; }
        public bool IgnoreExtraHours { get; set; }
        public bool IgnoreHolidays { get; set; }
        public string Initials { get; set; }
        public string InsuranceCompanyDecrypt { get; set; }
        public DateTime InsuranceEndDateDecrypt { get; set; }
        public string InsurancePolicyDecrypt { get; set; }
        public DateTime InsuranceStartDateDecrypt { get; set; }
        public string InsuranceTypeDecrypt { get; set; }
        public bool IsDeceased { get; set; }
        public bool IsPensioner { get; set; }
        public DateTime JoinDateDecrypt { get; set; }
        public int LunchAllowed { get; set; }
        public int LunchEntryAllowed { get; set; }
        public int MaritalStatus { get; set; }
        public string Measure { get; set; }
        public string MeasureDescription { get; set; }
        public string MinWeekHours { get; set; }
        public string Name { get; set; }
        public string Nationality { get; set; }
        public string Nib2Decrypt { get; set; }
        public string Nib3Decrypt { get; set; }
        public string Nib4Decrypt { get; set; }
        public string NibDecrypt { get; set; }
        public string Notes { get; set; }
        public string NotesDecrypt { get; set; }
        public int Number { get; set; }
        public string NumberProfessionalSituationDecrypt { get; set; }
        public bool OldEmployee { get; set; }
        public string PassportCountry { get; set; }
        public string PassportNumberDecrypt { get; set; }
        public string Password { get; set; }
        public string PersonalEmailDecrypt { get; set; }
        public string PersonalHousePhoneDecrypt { get; set; }
        public string PersonalMobilePhone { get; set; }
        public string PersonalMobilePhoneDecrypt { get; set; }
        public string PharmaceuticalAssociationProfessionalCardDecrypt { get; set; }
        public string PharmaceuticalAssociationRegistrationNumberDecrypt { get; set; }
        public string Photo { get; set; }
        public string PhotoUrl { get; set; }
        public string Position { get; set; }
        public string PositionDescription { get; set; }
        public string PostalCodeDecrypt { get; set; }
        public string Price { get; set; }
        public string ProcessingArea { get; set; }
        public string ProcessingAreaDescription { get; set; }
        public string Profession { get; set; }
        public string ProfessionalSituationDecrypt { get; set; }
        public string ProfessionDescription { get; set; }
        public DateTime PublicFunctionJoinDateDecrypt { get; set; }
        public int RemoveLunchHour { get; set; }
        public int RemoveLunchHourWithoutMoviments { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string SocialSecurityDecrypt { get; set; }
        public string TypeID1 { get; set; }
        public string TypeID2 { get; set; }
        public int TypeOfApproval { get; set; }
        public DateTime UpdatedAt { get; set; }
        /// <summary>Takes every stored value of another copy of the same row.</summary>
        public void UpdateFrom(EmployeeDto source)
        {
            EntityCopy.CopyValues(source, this);
        }
        public int VigilantNumber { get; set; }
        public string WorkCity { get; set; }
        public string WorkType { get; set; }
        public byte YearVacationDays { get; set; }
    }
}
