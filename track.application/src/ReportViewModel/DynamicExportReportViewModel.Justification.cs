using System;
using track.application.Dtos.Aggregates;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// The justification of an absence row as the desktop's absence exports read it: the reason's
    /// code, name and motive, the justified duration and the time worked that day.
    /// </summary>
    public partial class DynamicExportReportViewModel
    {
        public Guid EmployeeId { get => IdEmployee; set => IdEmployee = value; }
        public string JustificationCode { get; set; } = string.Empty;
        public string JustificationName { get; set; } = string.Empty;
        /// <summary>The motive as the exports' JustificationMotiveType numbers it: 0 vacations, 3 other.</summary>
        public int JustificationMotive { get; set; }
        /// <summary>Null when the absence gives no duration; the exports then reckon it from the shift.</summary>
        public TimeSpan? JustificationDuration { get; set; }
        public TimeSpan WorkDuration { get; set; }
        /// <summary>How the absence is counted: "Days" or "Hours" (the reason's ExportedInDays).</summary>
        public string TypeFrequency { get; set; } = string.Empty;
        public string BeginHour { get; set; } = string.Empty;
        public string EndHour { get; set; } = string.Empty;
        public string CodeAccess { get; set; } = string.Empty;
        public string TimeCode { get; set; } = string.Empty;
        public string Comments { get; set; } = string.Empty;
        public string Action { get; set; } = string.Empty;

        /// <summary>Fills the justification from the absence, its reason and its duration.</summary>
        public void SetJustification(AbsenceWithReasonDto absence, TimeSpan duration)
        {
            var reason = absence.Reason;
            TypeFrequency = reason.ExportedInDays ? "Days" : "Hours";
            BeginHour = absence.StartDate.ToString("HH:mm");
            EndHour = absence.EndDate.ToString("HH:mm");
            CodeAccess = reason.Code ?? string.Empty;
            TimeCode = reason.Abbreviation ?? string.Empty;
            Comments = absence.Absence.Comments ?? string.Empty;
            JustificationCode = reason.Code ?? string.Empty;
            JustificationName = reason.Name ?? string.Empty;
            JustificationMotive = reason.DiscountFromVacations == 1 ? 0 : 3;
            JustificationDuration = duration;
        }
    }
}
