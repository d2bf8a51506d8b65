/*
 * Holds one row of the CanteenMenu table: a named menu with start and end times kept as full
 * DateTime values, plus a nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("CanteenMenu")]
    public class CanteenMenuDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndTime { get; set; } = AppConstants.GetMinimunDate();
        public string Name { get; set; }
        public DateTime StartTime { get; set; } = AppConstants.GetMinimunDate();
    }
}
