/*
 * Holds one Plates row: a plate string with non-nullable employee and visitor ids. Its creation
 * time defaults to AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Plates")]
    public class PlateDto
    {
        [Key]
        public Guid IdPlates { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        public Guid IdVisitors { get; set; }
        public string Plate { get; set; }
    }
}
