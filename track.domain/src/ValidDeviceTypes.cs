/*
 * Keeps the device type identifiers that count as valid in one static set. The set is built once
 * from AppIdentifiers constants when the class is first used, and callers check a type's Guid
 * against it by membership.
 */
using System;
using System.Collections.Generic;

namespace track.domain
{
    /// <summary>
    /// The device types the service has a connection for (timetrackService makes a driver for
    /// each of them).
    /// </summary>
    public static class ValidDeviceTypes
    {
        /// <summary>
        /// Membership uses Guid equality, and a HashSet lookup takes about the same time however
        /// many types are listed. Any Guid not added here tests as not contained. If two
        /// identifiers held equal values, they would collapse into a single entry.
        /// </summary>
        public static readonly HashSet<Guid> ValidTypes = new HashSet<Guid>
        {
            AppIdentifiers.idDevicesType,
            AppIdentifiers.idDevicesTypeAnviz,
            AppIdentifiers.idDevicesTypeAnvizT50,
            AppIdentifiers.idDevicesTypeDahua,
            AppIdentifiers.idDevicesTypeHikvision,
            AppIdentifiers.idDevicesTypeKMTronic,
            AppIdentifiers.idDevicesTypeMobile,
            AppIdentifiers.idDevicesTypeNG,
            AppIdentifiers.idDevicesTypePC,
            AppIdentifiers.idDevicesTypeRaspberry,
            AppIdentifiers.idDevicesTypeSafire,
            AppIdentifiers.idDevicesTypeShelly,
            AppIdentifiers.idDevicesTypeSuprema2,
            AppIdentifiers.idDevicesTypeSupremaBioEntry,
            AppIdentifiers.idDevicesTypeSupremaBioEntryW,
            AppIdentifiers.idDevicesTypeSupremaBiolite,
            AppIdentifiers.idDevicesTypeSupremaBiostation,
            AppIdentifiers.idDevicesTypeSupremaBiostation2,
            AppIdentifiers.idDevicesTypeSupremaFacestation,
            AppIdentifiers.idDevicesTypeSupremaUSB,
            AppIdentifiers.idDevicesTypeSupremaXPass,
            AppIdentifiers.idDevicesTypeSupremaXPassSlim,
            AppIdentifiers.idDevicesTypeT58,
            AppIdentifiers.idDevicesTypeTimmyteco,
            AppIdentifiers.idDevicesTypeUniView,
            AppIdentifiers.idDevicesTypeZKBio,
            AppIdentifiers.idDevicesTypeZKBioRFID,
            AppIdentifiers.idDevicesTypeZKC3,
            AppIdentifiers.idDevicesTypeZKInbio,
            AppIdentifiers.idDevicesTypeZKRFID,
            AppIdentifiers.idDevicesTypeZKUSBv10,
            AppIdentifiers.idDevicesTypeZKUSBv9,
            AppIdentifiers.idDevicesTypeZKWorkCode,
            AppIdentifiers.idDevicesTypeZKiClock,
            AppIdentifiers.idDevicesTypeZKiClockWorkCode,
            AppIdentifiers.idDevicesTypeZKiFace,
            AppIdentifiers.idDevicesTypeZkUniversal
        };
    }
}
