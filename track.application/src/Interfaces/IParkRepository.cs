/*
 * Declares two read lookups that return the panels and the sensors of one parking lot, both keyed
 * by the same lot id.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IParkRepository
    {
        List<ParkingLotPanelDto> GetParkingLotPanels(Guid idParkingLots);

        List<ParkingLotSensorDto> GetParkingLotSensors(Guid idParkingLots);
    }
}
