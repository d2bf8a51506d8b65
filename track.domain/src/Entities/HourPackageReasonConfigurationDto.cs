/*
 * Holds one HoursPackageReasonsConfigurations row keyed by Id. It ties a reason (IdReasons) to a
 * name and a count of minutes in NumberMinutes.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("HoursPackageReasonsConfigurations")]
    public class HourPackageReasonConfigurationDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdReasons { get; set; }
        public string Name { get; set; }
        public int NumberMinutes { get; set; }
    }
}
