/*
 * A visitor of the Visitors table whose personal fields are stored encrypted as strings. Each such
 * field has a NotMapped companion ending in Decrypt: its getter passes the stored text through
 * CryptorEngine.Decrypt, and its setter passes the new value through CryptorEngine.Encrypt before
 * storing it, so screens read and write plain values while the stored property holds what Encrypt
 * returned. Date fields add one step: the companion turns the decrypted text into a DateTime with
 * Conversions.GetDateTime, and its setter formats the date before encrypting. Flags, ids and a few
 * fields have no companion and are stored as given.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("Visitors")]
    public class VisitorDto
    {
        [Key]
        public Guid IdVisitors { get; set; }
        public bool Active { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Neither side caches anything: each read of AddressDecrypt decrypts the current Address,
        /// and each write replaces Address, so setting Address directly shows on the next read of
        /// AddressDecrypt and the reverse.
        /// </summary>
        [NotMapped]
        public string AddressDecrypt { get { return CryptorEngine.Decrypt(Address); } set { Address = CryptorEngine.Encrypt(value); } }
        public bool AllowAcess { get; set; }
        public bool AllowMasterAssociation { get; set; }
        public bool AllowNegativeBalance { get; set; }
        /// <summary>
        /// Annuity, DateBirth, DateRegistration, LastPayment, MonthlyPayment and RegisterDate are
        /// strings in storage although they hold dates; work with their Decrypt companions to get
        /// DateTime values.
        /// </summary>
        public string Annuity { get; set; }
        /// <summary>
        /// Reading decrypts and then parses with Conversions.GetDateTime; writing formats with
        /// yyyy-MM-dd HH:mm:ss and then encrypts, and that format carries no fraction of a second.
        /// </summary>
        [NotMapped]
        public DateTime AnnuityDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(Annuity)); } set { Annuity = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public string Cellphone { get; set; }
        /// <summary>
        /// Each read runs Decrypt again, so reading the same companion many times repeats the work;
        /// keep the value in a local when it is needed often.
        /// </summary>
        [NotMapped]
        public string CellphoneDecrypt { get { return CryptorEngine.Decrypt(Cellphone); } set { Cellphone = CryptorEngine.Encrypt(value); } }
        public string Company { get; set; }
        [NotMapped]
        public string CompanyDecrypt { get { return CryptorEngine.Decrypt(Company); } set { Company = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// Set DateBirthDecrypt, not DateBirth, when the value is a DateTime; DateBirth takes text
        /// exactly as given, and its companion will try to decrypt whatever it holds.
        /// </summary>
        public string DateBirth { get; set; }
        [NotMapped]
        public DateTime DateBirthDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(DateBirth)); } set { DateBirth = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public string DateRegistration { get; set; }
        [NotMapped]
        public DateTime DateRegistrationDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(DateRegistration)); } set { DateRegistration = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public DateTime? DeletedAt { get; set; }
        public string DocNumber { get; set; }
        [NotMapped]
        public string DocNumberDecrypt { get { return CryptorEngine.Decrypt(DocNumber); } set { DocNumber = CryptorEngine.Encrypt(value); } }
        public string Email { get; set; }
        [NotMapped]
        public string EmailDecrypt { get { return CryptorEngine.Decrypt(Email); } set { Email = CryptorEngine.Encrypt(value); } }
        public string EmergencyName { get; set; }
        [NotMapped]
        public string EmergencyNameDecrypt { get { return CryptorEngine.Decrypt(EmergencyName); } set { EmergencyName = CryptorEngine.Encrypt(value); } }
        public string EmergencyPhone { get; set; }
        [NotMapped]
        public string EmergencyPhoneDecrypt { get { return CryptorEngine.Decrypt(EmergencyPhone); } set { EmergencyPhone = CryptorEngine.Encrypt(value); } }
        public string Family { get; set; }
        [NotMapped]
        public string FamilyDecrypt { get { return CryptorEngine.Decrypt(Family); } set { Family = CryptorEngine.Encrypt(value); } }
        public string FiscalNumber { get; set; }
        [NotMapped]
        public string FiscalNumberDecrypt { get { return CryptorEngine.Decrypt(FiscalNumber); } set { FiscalNumber = CryptorEngine.Encrypt(value); } }
        /// <summary>
        /// Gender and Master are ints with no companion and are stored as given.
        /// </summary>
        public int Gender { get; set; }
        public bool GenerateRandomQrcode { get; set; }
        public string Goals { get; set; }
        [NotMapped]
        public string GoalsDecrypt { get { return CryptorEngine.Decrypt(Goals); } set { Goals = CryptorEngine.Encrypt(value); } }
        public string HealthObservations { get; set; }
        [NotMapped]
        public string HealthObservationsDecrypt { get { return CryptorEngine.Decrypt(HealthObservations); } set { HealthObservations = CryptorEngine.Encrypt(value); } }
        public Guid IdCardProfile { get; set; }
        public Guid IdDocuments { get; set; }
        public Guid IdUsers { get; set; }
        /// <summary>
        /// Nullable, unlike IdCardProfile, IdDocuments and IdUsers, which hold Guid.Empty when not
        /// set.
        /// </summary>
        public Guid? IdVisitorCardRequisition { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public string LastPayment { get; set; }
        [NotMapped]
        public DateTime LastPaymentDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(LastPayment)); } set { LastPayment = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        public string MaritalStatus { get; set; }
        [NotMapped]
        public string MaritalStatusDecrypt { get { return CryptorEngine.Decrypt(MaritalStatus); } set { MaritalStatus = CryptorEngine.Encrypt(value); } }
        public int Master { get; set; }
        /// <summary>
        /// MonthlyPayment holds a date, not an amount: its companion MonthlyPaymentDecrypt is a
        /// DateTime, handled as LastPaymentDecrypt is.
        /// </summary>
        public string MonthlyPayment { get; set; }
        [NotMapped]
        public DateTime MonthlyPaymentDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(MonthlyPayment)); } set { MonthlyPayment = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        /// <summary>
        /// Name, Number and Password have no Decrypt companion, so this class reads and writes them
        /// unchanged, while Company, Email and the other text fields go through CryptorEngine.
        /// </summary>
        public string Name { get; set; }
        public int Number { get; set; }
        public string Observations { get; set; }
        [NotMapped]
        public string ObservationsDecrypt { get { return CryptorEngine.Decrypt(Observations); } set { Observations = CryptorEngine.Encrypt(value); } }
        public string Package { get; set; }
        [NotMapped]
        public string PackageDecrypt { get { return CryptorEngine.Decrypt(Package); } set { Package = CryptorEngine.Encrypt(value); } }
        public string Password { get; set; }
        public string PersonalTrainerName { get; set; }
        [NotMapped]
        public string PersonalTrainerNameDecrypt { get { return CryptorEngine.Decrypt(PersonalTrainerName); } set { PersonalTrainerName = CryptorEngine.Encrypt(value); } }
        public string PersonalTrainerSchedule { get; set; }
        [NotMapped]
        public string PersonalTrainerScheduleDecrypt { get { return CryptorEngine.Decrypt(PersonalTrainerSchedule); } set { PersonalTrainerSchedule = CryptorEngine.Encrypt(value); } }
        public string Phone { get; set; }
        [NotMapped]
        public string PhoneDecrypt { get { return CryptorEngine.Decrypt(Phone); } set { Phone = CryptorEngine.Encrypt(value); } }
        public string Preferences { get; set; }
        [NotMapped]
        public string PreferencesDecrypt { get { return CryptorEngine.Decrypt(Preferences); } set { Preferences = CryptorEngine.Encrypt(value); } }
        public string Profession { get; set; }
        [NotMapped]
        public string ProfessionDecrypt { get { return CryptorEngine.Decrypt(Profession); } set { Profession = CryptorEngine.Encrypt(value); } }
        public string Protocol { get; set; }
        [NotMapped]
        public string ProtocolDecrypt { get { return CryptorEngine.Decrypt(Protocol); } set { Protocol = CryptorEngine.Encrypt(value); } }
        public string RegisterDate { get; set; }
        [NotMapped]
        public DateTime RegisterDateDecrypt { get { return Conversions.GetDateTime(CryptorEngine.Decrypt(RegisterDate)); } set { RegisterDate = CryptorEngine.Encrypt(Conversions.DateTimeToString(value, "yyyy-MM-dd HH:mm:ss")); } }
        /// <summary>
        /// Weight is text, and its companion WeightDecrypt is a string too, not a number.
        /// </summary>
        public string Weight { get; set; }
        [NotMapped]
        public string WeightDecrypt { get { return CryptorEngine.Decrypt(Weight); } set { Weight = CryptorEngine.Encrypt(value); } }
    }
}
