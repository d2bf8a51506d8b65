/*
 * Plain data holder with no table attribute or key: a reservation's ids for the reserve, room,
 * space, their places and the visitor, with start and end each given as separate date and time
 * values.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ReserveDto
    {
        public DateTime EndDate { get; set; }
        public DateTime EndTime { get; set; }
        public Guid IdReserves { get; set; }
        public Guid IdRooms { get; set; }
        public Guid IdRoomsPlaces { get; set; }
        public Guid IdSpaces { get; set; }
        public Guid IdSpacesPlaces { get; set; }
        public Guid IdVisitors { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime StartTime { get; set; }
    }
}
