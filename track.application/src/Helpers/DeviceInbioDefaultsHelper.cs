/*
 * Door-count rules and default door configuration rows for multi-door controller devices. A device
 * model maps to 1, 2 or 4 doors, and a stored count is snapped to one of those values.
 * CreateDefaultPortConfigurationRow builds the row for one door, and DeviceInsertAuxiliaryDefaults
 * calls it once per door.
 */
using System;
using System.Globalization;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.application.Helpers
{
    /// <summary>
    /// Resolve totais de porta (consola vs contagem persistida) e portas físicas para defaults e SQL.
    /// </summary>
    public static class DeviceInbioDefaultsHelper
    {
        public static bool IsAllowedDoorPortCount(int value)
        {
            return value == 1 || value == 2 || value == 4;
        }

        /// <summary>
        /// Each door count has two models mapped to it; any other model id, including Guid.Empty,
        /// falls back to 1.
        /// </summary>
        public static int ResolveDoorPortCountFromModel(Guid idDevicesTypeModel)
        {
            if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC31 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS160)
            {
                return 1;
            }

            if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC32 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS260)
            {
                return 2;
            }

            if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC33 || idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS460)
            {
                return 4;
            }

            return 1;
        }

        public static int NormalizeDoorPortCount(int nodeId)
        {
            // Snaps any value to an allowed count: 0 or negatives give 1, 2 stays 2, and 3 or
            // anything above gives 4.
            if (nodeId <= 1)
            {
                return 1;
            }

            if (nodeId == 2)
            {
                return 2;
            }

            return 4;
        }

        public static DeviceInbioConfigurationDto CreateDefaultPortConfigurationRow(Guid idDevices, int doorNumberFrom1)
        {
            // Invariant culture keeps the text free of culture-specific symbols; the same text
            // serves as the door number and the default name.
            var doorText = doorNumberFrom1.ToString(CultureInfo.InvariantCulture);
            // Each call creates a new Guid key. Door 3 gives DoorNumber and DoorName "3" and both
            // relay numbers 3; every other setting is the same fixed string, -1 flag or empty
            // time-zone id for every door.
            return new DeviceInbioConfigurationDto
            {
                IdDevicesInbioConfigurations = Guid.NewGuid(),
                IdDevices = idDevices,
                DoorNumber = doorText,
                DoorName = doorText,
                LockOpenDuration = "5",
                PunchInterval = "2",
                SensorType = "0",
                StatusDelay = "15",
                CloseReverseLock = "0",
                VerifyMode = "6",
                DuressPassword = string.Empty,
                EmergencyPassword = string.Empty,
                EntryOrExit = -1,
                IsTimeDoor = -1,
                IsAccessDoor = -1,
                IdTimeZones = Guid.Empty,
                RelayDevicesEntry = doorNumberFrom1,
                RelayDevicesExit = doorNumberFrom1
            };
        }
    }
}
