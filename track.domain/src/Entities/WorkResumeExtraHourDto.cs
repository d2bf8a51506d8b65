/*
 * Maps a row of the WorkResumeExtraHours table, tied to its work resume by IdWorkResume, with the
 * extra time's start, end, approval flag and texts.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("WorkResumeExtraHours")]
    public class WorkResumeExtraHourDto
    {
        [Key]
        public Guid IdWorkResumeExtraHours { get; set; }
        public string Compensation { get; set; }
        /// <summary>
        /// Each non-nullable date here starts at AppConstants.GetMinimunDate when the object is
        /// built; only DeletedAt can be null.
        /// </summary>
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public DateTime ExtraEnd { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExtraHours { get; set; } = AppConstants.GetMinimunDate();
        public bool ExtraHoursApproved { get; set; }
        public DateTime ExtraStart { get; set; } = AppConstants.GetMinimunDate();
        public string Fundament { get; set; }
        public Guid IdWorkResume { get; set; }
        public string ValidationObs { get; set; }
    }
}
