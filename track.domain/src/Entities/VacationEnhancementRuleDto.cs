/*
 * A vacation enhancement rule row: a first year, a day count to add, a maximum of absences and an
 * active flag; CreatedAt starts at AppConstants.GetMinimunDate() until set.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("VacationEnhancementRule")]
    public class VacationEnhancementRuleDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public int FirstYear { get; set; }
        public Guid? IdPerson { get; set; }
        public bool IsActive { get; set; }
        public int MaxAbsences { get; set; }
        public int NumberDaysToAdd { get; set; }
    }
}
