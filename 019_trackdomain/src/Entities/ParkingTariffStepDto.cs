using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ParkingTariffStepDto
    {
        public string FromMinutes { get; set; }
        public Guid IdParkingTariffTables { get; set; }
    }
}
