/*
 * Records one SystemAudit entry: its date, the app, the user it concerns, who created it, its
 * audit type, a deletion time and one description per language.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("SystemAudit")]
    public class SystemAuditDto
    {
        [Key]
        public Guid IdSystemAudit { get; set; }
        public string App { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// There is one column per language: EN, ES, FR and PT. Nothing in this class requires all
        /// four to be filled.
        /// </summary>
        public string DescriptionEN { get; set; }
        public string DescriptionES { get; set; }
        public string DescriptionFR { get; set; }
        public string DescriptionPT { get; set; }
        public Guid IdSystemAuditType { get; set; }
        public Guid IdUsers { get; set; }
    }
}
