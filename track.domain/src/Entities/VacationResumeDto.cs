/*
 * A yearly vacation balance of one employee in the VacationsResume table, with total, used,
 * available and older amounts held as floats, so fractional days fit.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("VacationsResume")]
    public class VacationResumeDto
    {
        [Key]
        public Guid IdVacationsResume { get; set; }
        public float Available { get; set; }
        public string Code { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// This IsNew has no NotMapped attribute, unlike the IsNew of VisitorDto.
        /// </summary>
        public bool IsNew { get; set; }
        public bool ManualyClassified { get; set; }
        public string Notes { get; set; }
        public float Older { get; set; }
        public bool OlderApproved { get; set; }
        public float Total { get; set; }
        public float Used { get; set; }
        public int Year { get; set; }
    }
}
