/*
 * Holds one step of a tariff table: an integer Amount starting at FromMinutes, with an optional
 * IntervalMinutes.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ParkingTariffStepDto
    {
        public int Amount { get; set; }
        public DateTime? DeletedAt { get; set; }
        public int FromMinutes { get; set; }
        public Guid IdParkingTariffTables { get; set; }
        public int? IntervalMinutes { get; set; }
    }
}
