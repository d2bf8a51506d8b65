/*
 * Holds one Reasons row. This is the stored half of the partial ReasonDto; the desktop half adds
 * the detail-screen constructor and getName. Many yes-or-no settings are ints that the constructor
 * fills with 1 or 0, while others are bools, so callers must match each property's type when
 * reading or writing. Id and getId give other views of the key, and DeepClone hands the whole
 * object to Conversions.DeepClone.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("Reasons")]
    public partial class ReasonDto
    {
        [Key]
        public Guid IdReasons { get; set; }
        public string Abbreviation { get; set; }
        public bool AbsenceTimeIsAddedToTheEffectiveHoursColumn { get; set; }
        public bool AddAbsencesOnHolidaysIfHaveSchedule { get; set; }
        public int AddToEffectiveHours { get; set; }
        public int AdjustFixedPeriod { get; set; }
        public int AlertsWhenMovements { get; set; }
        public bool AllowEditHours { get; set; }
        public bool AllSuperiorLevels { get; set; }
        /// <summary>
        /// The desktop constructor fills BackColor from Color.Name and BackColorAsColor from
        /// ColorTranslator.ToHtml. TextColor and TextColorAsColor follow the same pattern.
        /// </summary>
        public string BackColor { get; set; }
        public string BackColorAsColor { get; set; }
        public string BackColorWhenMovements { get; set; }
        public string BackColorWhenMovementsAsColor { get; set; }
        public int BackColorYellowExportGerhup { get; set; }
        /// <summary>
        /// The desktop constructor sets CalendarDays and WorkDays as a pair. Unit Days gives
        /// CalendarDays 1 and WorkDays 0, and any other unit gives 0 and 1.
        /// </summary>
        public int CalendarDays { get; set; }
        public string Code { get; set; }
        public int CountAbsenteeism { get; set; }
        public bool CountAsDayOff { get; set; }
        public int CountAsPresence { get; set; }
        public bool CountBalanceReport { get; set; }
        public bool CountToEffectiveHours { get; set; }
        public string CustomApprovalLevels { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Returns whatever Conversions.DeepClone produces for this instance, typed as ReasonDto.
        /// </summary>
        public ReasonDto DeepClone()
        {
            return Conversions.DeepClone(this);
        }
        public DateTime? DeletedAt { get; set; }
        public bool DeleteVacationDay { get; set; }
        public string Description { get; set; }
        public int DifferentColorsWhenMovements { get; set; }
        public bool DiscountBalanceReport { get; set; }
        public bool DiscountFromCompensatoryBreak { get; set; }
        public int DiscountFromExpectedHours { get; set; }
        public int DiscountFromPackageHours { get; set; }
        public bool DiscountFromSalary { get; set; }
        public int DiscountFromVacations { get; set; }
        public int DiscountFromVacationsNextYear { get; set; }
        public string DiscountMealAllowance { get; set; }
        public bool ExportedInDays { get; set; }
        /// <summary>
        /// Returns the key as a string in the default Guid format: 32 hex digits in
        /// hyphen-separated groups.
        /// </summary>
        public string getId()
        {
            return IdReasons.ToString();
        }
        public bool GroupOnExport { get; set; }
        /// <summary>
        /// Id is not mapped to a column and reads and writes IdReasons, so setting either one
        /// changes both.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdReasons; } set { IdReasons = value; } }
        public bool IsExported { get; set; }
        public bool IsUnjustifiedAbsence { get; set; }
        public bool JustifiedAbsences { get; set; }
        public bool MandatoryAddJustificationDocument { get; set; }
        public int MaxDuration { get; set; }
        public int MaxDurationMinutes { get; set; }
        public int MinDuration { get; set; }
        public int MinDurationMinutes { get; set; }
        public string Name { get; set; }
        public int NeedContingent { get; set; }
        public int NumberOfApprovalsRequired { get; set; }
        public int SeparateFixedPeriod { get; set; }
        public int ShowInVacations { get; set; }
        public bool StandardReason { get; set; }
        public string TextColor { get; set; }
        public string TextColorAsColor { get; set; }
        public string TextColorWhenMovements { get; set; }
        public string TextColorWhenMovementsAsColor { get; set; }
        public int WorkDays { get; set; }
    }
}
