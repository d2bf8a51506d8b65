using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Visitors")]
    public class VisitorDto
    {
        [Key]
        public Guid IdVisitors { get; set; }
        public bool Active { get; set; }
        public string AddressDecrypt { get; set; }
        public bool AllowAcess { get; set; }
        public bool AllowMasterAssociation { get; set; }
        public bool AllowNegativeBalance { get; set; }
        public DateTime AnnuityDecrypt { get; set; }
        public string CellphoneDecrypt { get; set; }
        public string CompanyDecrypt { get; set; }
        public DateTime DateBirthDecrypt { get; set; }
        public DateTime DateRegistrationDecrypt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DocNumberDecrypt { get; set; }
        public string EmailDecrypt { get; set; }
        public string EmergencyNameDecrypt { get; set; }
        public string EmergencyPhoneDecrypt { get; set; }
        public string FamilyDecrypt { get; set; }
        public string FiscalNumberDecrypt { get; set; }
        public int Gender { get; set; }
        public string GenerateRandomQrcode { get; set; }
        public string GoalsDecrypt { get; set; }
        public string HealthObservationsDecrypt { get; set; }
        public Guid IdCardProfile { get; set; }
        public Guid IdDocuments { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdVisitorCardRequisition { get; set; }
        public bool IsNew { get; set; }
        public DateTime LastPaymentDecrypt { get; set; }
        public string MaritalStatusDecrypt { get; set; }
        public int Master { get; set; }
        public DateTime MonthlyPaymentDecrypt { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string Observations { get; set; }
        public string ObservationsDecrypt { get; set; }
        public string PackageDecrypt { get; set; }
        public string Password { get; set; }
        public string PersonalTrainerNameDecrypt { get; set; }
        public string PersonalTrainerScheduleDecrypt { get; set; }
        public string PhoneDecrypt { get; set; }
        public string PreferencesDecrypt { get; set; }
        public string ProfessionDecrypt { get; set; }
        public string ProtocolDecrypt { get; set; }
        public DateTime RegisterDateDecrypt { get; set; }
        public string WeightDecrypt { get; set; }
    }
}
