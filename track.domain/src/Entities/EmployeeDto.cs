/*
 * Maps one row of the Employees table, keyed by IdEmployees. Most personal and contact data sits
 * in stored string columns that are written and read as CryptorEngine ciphertext. Each such column
 * has a NotMapped partner ending in Decrypt: its getter decrypts the column on every read, and its
 * setter encrypts into it. The column is therefore the only store, and the partner adds no state
 * of its own. Date partners also convert through text in the pattern yyyy-MM-dd HH:mm:ss, and the
 * dependence number converts through its decimal text. UpdateFrom refreshes the instance from
 * another loaded copy of the row.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("Employees")]
    public class EmployeeDto
    {
        [Key]
        public Guid IdEmployees { get; set; }
        public DateTime? A1 { get; set; }
        /// <summary>The employee's abbreviation in the desktop's organisation trees: its initials.</summary>
        [NotMapped]
        public string Abbreviation => Initials;
        public string ActiveDirName { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Setting Address itself stores the value as given; only AddressDecrypt's setter encrypts.
        /// Its getter decrypts anew on each read with no cached result, so reading it in a loop
        /// repeats the decryption every time.
        /// </summary>
        [NotMapped]
        public string AddressDecrypt { get { return CryptorEngine.Decrypt(Address); } set { Address = CryptorEngine.Encrypt(value); } }
        public bool AllowAllDocumentsType { get; set; }
        /// <summary>
        /// AllowAllTasks and AllowAllZones are ints, while AllowAllDocumentsType above is a bool.
        /// </summary>
        public int AllowAllTasks { get; set; }
        public int AllowAllZones { get; set; }
        public string Auxiliar { get; set; }
        public string BloodType { get; set; }
        [NotMapped]
        public string BloodTypeDecrypt { get { return CryptorEngine.Decrypt(BloodType); } set { BloodType = CryptorEngine.Encrypt(value); } }
        public Guid City { get; set; } = AppIdentifiers.idCity; // the default city row: the employee lists join the city (importers give none)
        public string Code { get; set; }
        public string CompanyEmail { get; set; }
        [NotMapped]
        public string CompanyEmailDecrypt { get { return CryptorEngine.Decrypt(CompanyEmail); } set { CompanyEmail = CryptorEngine.Encrypt(value); } }
        public string CompanyMobilePhone { get; set; }
        [NotMapped]
        public string CompanyMobilePhoneDecrypt { get { return CryptorEngine.Decrypt(CompanyMobilePhone); } set { CompanyMobilePhone = CryptorEngine.Encrypt(value); } }
        public string CompanyName { get; set; }
        [NotMapped]
        public string CompanyNameDecrypt { get { return CryptorEngine.Decrypt(CompanyName); } set { CompanyName = CryptorEngine.Encrypt(value); } }
        public string CompanyNumber { get; set; }
        public string CompanyPhone { get; set; }
        [NotMapped]
        public string CompanyPhoneDecrypt { get { return CryptorEngine.Decrypt(CompanyPhone); } set { CompanyPhone = CryptorEngine.Encrypt(value); } }
        public Guid Country { get; set; }
        /// <summary>
        /// CreatedAt starts from AppConstants.GetMinimunDate on each new instance, while UpdatedAt
        /// and DeletedAt start null.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string DateBirth { get; set; }
        /// <summary>
        /// Setting formats the DateTime with the pattern yyyy-MM-dd HH:mm:ss and encrypts that
        /// text; reading decrypts it and parses it with Conversions.GetDateTime. Fractions of a
        /// second are not in the pattern, so they are lost on a round trip, and the same holds for
        /// every other date partner here. The partner is a non-nullable DateTime, so what it
        /// returns for an empty column depends on Conversions.GetDateTime.
        /// </summary>
        [NotMapped]
        public DateTime DateBirthDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(DateBirth)); } set { DateBirth = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public int? Deficiency { get; set; }
        /// <summary>
        /// Deleted and DeletedAt are separate columns; setting one does not change the other.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DependenceNumber { get; set; }
        /// <summary>
        /// Setting 3 stores the encryption of the text "3"; reading decrypts it and converts it
        /// back with Conversions.GetInt.
        /// </summary>
        [NotMapped]
        public int DependenceNumberDecrypt { get { return Conversions.GetInt(CryptorEngine.Decrypt(DependenceNumber)); } set { DependenceNumber = CryptorEngine.Encrypt(value.ToString()); } }
        public string DeviceName { get; set; }
        public string DeviceNumber { get; set; }
        public int DevicePrivilege { get; set; }
        public int DifferentPackageHoursConfigurations { get; set; }
        public int DifferentParameters { get; set; }
        public bool DifferentTypeExtraHours { get; set; }
        public bool Dislocated { get; set; }
        public string EmergencyName1 { get; set; }
        [NotMapped]
        public string EmergencyName1Decrypt { get { return CryptorEngine.Decrypt(EmergencyName1); } set { EmergencyName1 = CryptorEngine.Encrypt(value); } }
        public string EmergencyName2 { get; set; }
        [NotMapped]
        public string EmergencyName2Decrypt { get { return CryptorEngine.Decrypt(EmergencyName2); } set { EmergencyName2 = CryptorEngine.Encrypt(value); } }
        public string EmergencyPhone1 { get; set; }
        [NotMapped]
        public string EmergencyPhone1Decrypt { get { return CryptorEngine.Decrypt(EmergencyPhone1); } set { EmergencyPhone1 = CryptorEngine.Encrypt(value); } }
        public string EmergencyPhone2 { get; set; }
        [NotMapped]
        public string EmergencyPhone2Decrypt { get { return CryptorEngine.Decrypt(EmergencyPhone2); } set { EmergencyPhone2 = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// The group, subgroup, area, measure, position, profession and processing-area fields come
        /// in pairs of a value and its Description text. Both are stored plain, with no Decrypt
        /// partner.
        /// </summary>
        public string EmployeeGroup { get; set; }
        public string EmployeeGroupDescription { get; set; }
        public string EmployeeSubgroup { get; set; }
        public string EmployeeSubgroupDescription { get; set; }
        public bool Enable { get; set; }
        /// <summary>
        /// ExitDate is stored as encrypted text, not as a date column, so comparing it by date
        /// needs ExitDateDecrypt after loading.
        /// </summary>
        public string ExitDate { get; set; }
        [NotMapped]
        public DateTime ExitDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(ExitDate)); } set { ExitDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public string ExternalId { get; set; }
        public string FiscalNumber { get; set; }
        [NotMapped]
        public string FiscalNumberDecrypt { get { return CryptorEngine.Decrypt(FiscalNumber); } set { FiscalNumber = CryptorEngine.Encrypt(value); } }
        public bool FixedCostCenter { get; set; }
        public int Gender { get; set; }
        public bool GenerateRandomQrcode { get; set; }
        public bool HasAccess { get; set; }
        public int HoursPackage { get; set; }
        public string HumanResourcesArea { get; set; }
        public string HumanResourcesAreaDescription { get; set; }
        public string HumanResourcesSubarea { get; set; }
        public string HumanResourcesSubareaDescription { get; set; }
        /// <summary>
        /// Not stored: reads and writes IdEmployees, so setting Id changes the key.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdEmployees; } set { IdEmployees = value; } }
        public Guid IdAcademicDegree { get; set; }
        public Guid IdCompany { get; set; }
        public Guid? IdCostCenter { get; set; }
        public Guid IdDepartment { get; set; } = AppIdentifiers.idDepartment; // the root department, for importers that name none (the lists inner-join it)
        /// <summary>
        /// IdEmployee is a separate stored Guid, one letter short of the key IdEmployees; Id does
        /// not touch it.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public string IdentityTicket { get; set; }
        public Guid IdentityTicketCity { get; set; }
        public string IdentityTicketDate { get; set; }
        [NotMapped]
        public DateTime IdentityTicketDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(IdentityTicketDate)); } set { IdentityTicketDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        [NotMapped]
        public string IdentityTicketDecrypt { get { return CryptorEngine.Decrypt(IdentityTicket); } set { IdentityTicket = CryptorEngine.Encrypt(value); } }
        public Guid? IdLeaveType { get; set; }
        public Guid IdProfile { get; set; }
        /// <summary>
        /// These are nullable, so besides true and false they can be left unset, and readers must
        /// handle null.
        /// </summary>
        public bool? IgnoreExtraHours { get; set; }
        public bool? IgnoreHolidays { get; set; }
        public string Initials { get; set; }
        public string InsuranceCompany { get; set; }
        [NotMapped]
        public string InsuranceCompanyDecrypt { get { return CryptorEngine.Decrypt(InsuranceCompany); } set { InsuranceCompany = CryptorEngine.Encrypt(value); } }
        public string InsuranceEndDate { get; set; }
        [NotMapped]
        public DateTime InsuranceEndDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(InsuranceEndDate)); } set { InsuranceEndDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public string InsurancePolicy { get; set; }
        [NotMapped]
        public string InsurancePolicyDecrypt { get { return CryptorEngine.Decrypt(InsurancePolicy); } set { InsurancePolicy = CryptorEngine.Encrypt(value); } }
        public string InsuranceStartDate { get; set; }
        [NotMapped]
        public DateTime InsuranceStartDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(InsuranceStartDate)); } set { InsuranceStartDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public string InsuranceType { get; set; }
        [NotMapped]
        public string InsuranceTypeDecrypt { get { return CryptorEngine.Decrypt(InsuranceType); } set { InsuranceType = CryptorEngine.Encrypt(value); } }
        public bool IsDeceased { get; set; }
        public bool IsPensioner { get; set; }
        public string JoinDate { get; set; }
        [NotMapped]
        public DateTime JoinDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(JoinDate)); } set { JoinDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public int LunchAllowed { get; set; }
        public int LunchEntryAllowed { get; set; }
        public int MaritalStatus { get; set; }
        public string Measure { get; set; }
        public string MeasureDescription { get; set; }
        public string MinWeekHours { get; set; }
        public string Name { get; set; }
        public Guid Nationality { get; set; }
        /// <summary>
        /// Nib's partner NibDecrypt comes further down, after those of Nib2 to Nib4. All four
        /// columns use the same pair of encrypt on set and decrypt on get.
        /// </summary>
        public string Nib { get; set; }
        public string Nib2 { get; set; }
        [NotMapped]
        public string Nib2Decrypt { get { return CryptorEngine.Decrypt(Nib2); } set { Nib2 = CryptorEngine.Encrypt(value); } }
        public string Nib3 { get; set; }
        [NotMapped]
        public string Nib3Decrypt { get { return CryptorEngine.Decrypt(Nib3); } set { Nib3 = CryptorEngine.Encrypt(value); } }
        public string Nib4 { get; set; }
        [NotMapped]
        public string Nib4Decrypt { get { return CryptorEngine.Decrypt(Nib4); } set { Nib4 = CryptorEngine.Encrypt(value); } }
        [NotMapped]
        public string NibDecrypt { get { return CryptorEngine.Decrypt(Nib); } set { Nib = CryptorEngine.Encrypt(value); } }
        public string Notes { get; set; }
        [NotMapped]
        public string NotesDecrypt { get { return CryptorEngine.Decrypt(Notes); } set { Notes = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// Number is an int column, separate from the string Code, DeviceNumber and
        /// RhEmployeeNumber.
        /// </summary>
        public int Number { get; set; }
        public string NumberProfessionalSituation { get; set; }
        [NotMapped]
        public string NumberProfessionalSituationDecrypt { get { return CryptorEngine.Decrypt(NumberProfessionalSituation); } set { NumberProfessionalSituation = CryptorEngine.Encrypt(value); } }
        public bool OldEmployee { get; set; }
        /// <summary>
        /// PassportCountry, Nationality, Country, WorkCity and IdentityTicketCity are plain Guid
        /// keys; of the city and country keys, only City has a preset default.
        /// </summary>
        public Guid PassportCountry { get; set; }
        public string PassportNumber { get; set; }
        [NotMapped]
        public string PassportNumberDecrypt { get { return CryptorEngine.Decrypt(PassportNumber); } set { PassportNumber = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// Password has no Decrypt partner, so this class stores whatever text is assigned to it.
        /// </summary>
        public string Password { get; set; }
        public string PersonalEmail { get; set; }
        [NotMapped]
        public string PersonalEmailDecrypt { get { return CryptorEngine.Decrypt(PersonalEmail); } set { PersonalEmail = CryptorEngine.Encrypt(value); } }
        public string PersonalHousePhone { get; set; }
        [NotMapped]
        public string PersonalHousePhoneDecrypt { get { return CryptorEngine.Decrypt(PersonalHousePhone); } set { PersonalHousePhone = CryptorEngine.Encrypt(value); } }
        public string PersonalMobilePhone { get; set; }
        [NotMapped]
        public string PersonalMobilePhoneDecrypt { get { return CryptorEngine.Decrypt(PersonalMobilePhone); } set { PersonalMobilePhone = CryptorEngine.Encrypt(value); } }
        public string PharmaceuticalAssociationProfessionalCard { get; set; }
        [NotMapped]
        public string PharmaceuticalAssociationProfessionalCardDecrypt { get { return CryptorEngine.Decrypt(PharmaceuticalAssociationProfessionalCard); } set { PharmaceuticalAssociationProfessionalCard = CryptorEngine.Encrypt(value); } }
        public string PharmaceuticalAssociationRegistrationNumber { get; set; }
        [NotMapped]
        public string PharmaceuticalAssociationRegistrationNumberDecrypt { get { return CryptorEngine.Decrypt(PharmaceuticalAssociationRegistrationNumber); } set { PharmaceuticalAssociationRegistrationNumber = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// Photo and PhotoUrl are both plain strings, and neither has a Decrypt partner.
        /// </summary>
        public string Photo { get; set; }
        public string PhotoUrl { get; set; }
        public string Position { get; set; }
        public string PositionDescription { get; set; }
        public string PostalCode { get; set; }
        [NotMapped]
        public string PostalCodeDecrypt { get { return CryptorEngine.Decrypt(PostalCode); } set { PostalCode = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// Price and MinWeekHours are stored as strings with no Decrypt partner, so they need
        /// parsing before any arithmetic.
        /// </summary>
        public string Price { get; set; }
        public string ProcessingArea { get; set; }
        public string ProcessingAreaDescription { get; set; }
        public string Profession { get; set; }
        public string ProfessionalSituation { get; set; }
        [NotMapped]
        public string ProfessionalSituationDecrypt { get { return CryptorEngine.Decrypt(ProfessionalSituation); } set { ProfessionalSituation = CryptorEngine.Encrypt(value); } }
        public string ProfessionDescription { get; set; }
        public string PublicFunctionJoinDate { get; set; }
        [NotMapped]
        public DateTime PublicFunctionJoinDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(PublicFunctionJoinDate)); } set { PublicFunctionJoinDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        /// <summary>
        /// RemoveLunchHour and RemoveLunchHourWithoutMoviments are nullable ints, while
        /// LunchAllowed and LunchEntryAllowed above are plain ints.
        /// </summary>
        public int? RemoveLunchHour { get; set; }
        public int? RemoveLunchHourWithoutMoviments { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string SocialSecurity { get; set; }
        [NotMapped]
        public string SocialSecurityDecrypt { get { return CryptorEngine.Decrypt(SocialSecurity); } set { SocialSecurity = CryptorEngine.Encrypt(value); } }
        public int TypeID1 { get; set; }
        public int TypeID2 { get; set; }
        public int TypeOfApproval { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>Takes every stored value of another copy of the same row.</summary>
        public void UpdateFrom(EmployeeDto source)
        {
            // This instance is the target and keeps its reference. Because the Decrypt partners
            // read the stored columns, they reflect the copied values at once.
            EntityCopy.CopyValues(source, this);
        }
        public int VigilantNumber { get; set; }
        public Guid WorkCity { get; set; }
        public string WorkType { get; set; }
        /// <summary>
        /// A byte, so the value must lie between 0 and 255. Assigning an int needs a cast:
        /// (byte)300 gives 44 in an unchecked context and throws in a checked one.
        /// </summary>
        public byte YearVacationDays { get; set; }
    }
}
