using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("HoursPackageResume")]
    public class HourPackageResumeDto
    {
        [Key]
        public Guid IdHoursPackageResume { get; set; }
        public bool Approved { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int Day { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdTypeHourPackageReal { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool JustificationByEmployee { get; set; }
        public bool Locked { get; set; }
        public bool Manual { get; set; }
        public int Month { get; set; }
        public string NotesByEmployee { get; set; }
        public float Total { get; set; }
        public float TotalManual { get; set; }
        public int Year { get; set; }
    }
}
