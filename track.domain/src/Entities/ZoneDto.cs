/*
 * Maps a row of the Zones table: a named area given by Coordinates and Radius, both kept as text,
 * with start and end hours and an employee id.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Zones")]
    public class ZoneDto
    {
        [Key]
        public Guid IdZones { get; set; }
        public bool Active { get; set; }
        public string Coordinates { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// Both hours start at AppConstants.GetMinimunDate when the object is built.
        /// </summary>
        public DateTime EndHour { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string Radius { get; set; }
        public DateTime StartHour { get; set; } = AppConstants.GetMinimunDate();
    }
}
