using System;
using System.Drawing;
using track.domain.Constants;

namespace track.domain.Entities
{
    /// <summary>
    /// What the desktop's reasons screens call on a reason: the constructor a new reason starts
    /// from, and getName. The constructor takes the fields in the order of the detail screen.
    /// </summary>
    public partial class ReasonDto
    {
        public ReasonDto()
        {
        }

        /// <summary>
        /// An id that is not a Guid (the marker of a new reason) leaves IdReasons empty, so the
        /// reason is added when saved. The unit Days counts calendar days.
        /// </summary>
        public ReasonDto(string id, string name, string code, string description, Color backColor, Color textColor,
            TimeEnum unit, bool needContingent, bool isExported, int minDuration, int maxDuration,
            ApprovalTimeTypeEnum approvalTimeType, AbsenceDiscountICTypeEnum absenceDiscountIC,
            bool discountFromExpectedHours, bool countAbsenteeism, bool separateFixedPeriod, bool adjustFixedPeriod,
            bool discountFromPackageHours, bool justifiedAbsences, bool addToEffectiveHours, bool discountFromVacations,
            bool countAsPresence, bool discountFromSalary, bool discountBalanceReport, string discountMealAllowance,
            bool countBalanceReport, string customApprovalLevels, int minDurationMinutes, int maxDurationMinutes,
            bool allowEditHours, bool groupOnExport, bool exportedInDays, bool deleteVacationDay,
            bool mandatoryAddJustificationDocument, string abbreviation, bool absenceTimeIsAddedToTheEffectiveHoursColumn,
            bool countAsDayOff)
        {
            IdReasons = Guid.TryParse(id, out Guid parsed) ? parsed : Guid.Empty;
            Name = name;
            Code = code;
            Description = description;
            BackColor = backColor.Name;
            BackColorAsColor = ColorTranslator.ToHtml(backColor);
            TextColor = textColor.Name;
            TextColorAsColor = ColorTranslator.ToHtml(textColor);
            CalendarDays = unit == TimeEnum.Days ? 1 : 0;
            WorkDays = unit == TimeEnum.Days ? 0 : 1;
            NeedContingent = needContingent ? 1 : 0;
            IsExported = isExported;
            MinDuration = minDuration;
            MaxDuration = maxDuration;
            AllSuperiorLevels = approvalTimeType != ApprovalTimeTypeEnum.Superiors;
            DiscountFromCompensatoryBreak = absenceDiscountIC != AbsenceDiscountICTypeEnum.NoDiscount;
            DiscountFromExpectedHours = discountFromExpectedHours ? 1 : 0;
            CountAbsenteeism = countAbsenteeism ? 1 : 0;
            SeparateFixedPeriod = separateFixedPeriod ? 1 : 0;
            AdjustFixedPeriod = adjustFixedPeriod ? 1 : 0;
            DiscountFromPackageHours = discountFromPackageHours ? 1 : 0;
            JustifiedAbsences = justifiedAbsences;
            AddToEffectiveHours = addToEffectiveHours ? 1 : 0;
            DiscountFromVacations = discountFromVacations ? 1 : 0;
            CountAsPresence = countAsPresence ? 1 : 0;
            DiscountFromSalary = discountFromSalary;
            DiscountBalanceReport = discountBalanceReport;
            DiscountMealAllowance = discountMealAllowance;
            CountBalanceReport = countBalanceReport;
            CustomApprovalLevels = customApprovalLevels;
            MinDurationMinutes = minDurationMinutes;
            MaxDurationMinutes = maxDurationMinutes;
            AllowEditHours = allowEditHours;
            GroupOnExport = groupOnExport;
            ExportedInDays = exportedInDays;
            DeleteVacationDay = deleteVacationDay;
            MandatoryAddJustificationDocument = mandatoryAddJustificationDocument;
            Abbreviation = abbreviation;
            AbsenceTimeIsAddedToTheEffectiveHoursColumn = absenceTimeIsAddedToTheEffectiveHoursColumn;
            CountAsDayOff = countAsDayOff;
        }

        public string getName()
        {
            return Name;
        }
    }
}

namespace track.domain.Constants
{
    /// <summary>The unit a reason's durations count in.</summary>
    public enum TimeEnum
    {
        Days
    }

    /// <summary>Who approves a reason's requests.</summary>
    public enum ApprovalTimeTypeEnum
    {
        Superiors
    }

    /// <summary>Whether a reason's absence is discounted from the compensatory break.</summary>
    public enum AbsenceDiscountICTypeEnum
    {
        NoDiscount
    }
}
