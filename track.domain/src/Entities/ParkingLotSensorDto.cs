/*
 * An empty class; it declares no members to read or store.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ParkingLotSensorDto
    {

    }
}
