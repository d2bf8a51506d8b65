/*
 * Holds the validity window of a tariff table. It has a required ValidFromDay, optional start and
 * end months and an optional end day, and optional TimeFromMinutes and TimeToMinutes bounds. It
 * also has a HolidayOnly flag and an integer Weekdays value.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ParkingTariffTableDto
    {
        public DateTime? DeletedAt { get; set; }
        public bool HolidayOnly { get; set; }
        public Guid IdParkingTariffTables { get; set; }
        public int? TimeFromMinutes { get; set; }
        public int? TimeToMinutes { get; set; }
        public int ValidFromDay { get; set; }
        public int? ValidFromMonth { get; set; }
        public int? ValidToDay { get; set; }
        public int? ValidToMonth { get; set; }
        public int Weekdays { get; set; }
    }
}
