/*
 * Maps a row of the ZonesGeofences table, tying a zone (IdZones) to a polygon (IdPolygons), with
 * coordinates, radius and type kept as text.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ZonesGeofences")]
    public class ZoneGeofenceDto
    {
        [Key]
        public Guid IdZonesGeofences { get; set; }
        /// <summary>
        /// Id reads and writes the key itself, so setting either one changes both; NotMapped keeps
        /// Id out of the table's columns.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdZonesGeofences; } set { IdZonesGeofences = value; } }
        public string Coordinates { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdPolygons { get; set; }
        public Guid IdZones { get; set; }
        public string Radius { get; set; }
        public string Type { get; set; }
    }
}
