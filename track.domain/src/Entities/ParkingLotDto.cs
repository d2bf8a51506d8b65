/*
 * Holds one ParkingLot row with a name, description, active flag, maximum capacity and current
 * ActualOcupation.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ParkingLot")]
    public class ParkingLotDto
    {
        /// <summary>
        /// The Key is IdParkingLot, and IdParkingLots is a separate Guid property.
        /// </summary>
        [Key]
        public Guid IdParkingLot { get; set; }
        public bool Active { get; set; }
        public int ActualOcupation { get; set; }
        public string Description { get; set; }
        public Guid IdParkingLots { get; set; }
        public int MaxCapacity { get; set; }
        public string Name { get; set; }
    }
}
