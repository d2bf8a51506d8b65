/*
 * Links a reason to a contingent through IdReasons and IdContingent, with an optional deletion
 * time, in the ReasonsContingent table.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ReasonsContingent")]
    public class ReasonContingentDto
    {
        [Key]
        public Guid IdReasonsContingent { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdContingent { get; set; }
        public Guid IdReasons { get; set; }
    }
}
