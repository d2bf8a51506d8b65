/*
 * Maps one row of the Absences table, keyed by IdAbsences. It records the employee and reason,
 * start and end both as dates and as days, hours, minutes and a day count. It also holds approval
 * flags, comments, justification text and a SetBySoftware flag. UpdatedAt and DeletedAt are
 * nullable times. Every non-nullable date defaults to GetMinimunDate() (01-01-1900), not
 * DateTime.MinValue, so a date that is never set reads as that base date.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Absences")]
    public class AbsenceDto
    {
        public DateTime? UpdatedAt { get; set; }
        [Key]
        public Guid IdAbsences { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public string Comments { get; set; }
        public DateTime DateOfProccess { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EndDay { get; set; } = AppConstants.GetMinimunDate();
        public int Hours { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public string Justify { get; set; }
        public int Minutes { get; set; }
        public int NumberDays { get; set; }
        public Guid Reason { get; set; }
        public bool SetBySoftware { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartDay { get; set; } = AppConstants.GetMinimunDate();
    }
}
