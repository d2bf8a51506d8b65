/*
 * Holds one ParkingTariff row: its key, an optional deletion time and the exit tolerance in
 * minutes.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ParkingTariff")]
    public class ParkingTariffDto
    {
        [Key]
        public Guid IdParkingTariff { get; set; }
        public DateTime? DeletedAt { get; set; }
        public int ExitToleranceMinutes { get; set; }
    }
}
