/*
 * Record with a TableName attribute for Rooms: a code, name and space link, start and end dates
 * that start at AppConstants.GetMinimunDate(), and minimum and maximum durations.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Rooms")]
    public class RoomDto
    {
        [Key]
        public Guid IdRooms { get; set; }
        public bool Active { get; set; }
        public string Code { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdSpaces { get; set; }
        /// <summary>
        /// Plain integers; this class fixes no unit and no order between MinDuration and
        /// MaxDuration.
        /// </summary>
        public int MaxDuration { get; set; }
        public int MinDuration { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
