/*
 * Row of the Devices table, keyed by IdDevices. It holds a device's connection settings (address,
 * ports, logins), its fleet account, its import options, and flags for time and access use.
 * IdDevicesTypeBrand and IdDevicesTypeModel hold keys of DeviceTypeBrandDto and DeviceTypeModelDto
 * rows and are nullable when no brand or model is set. UpdateFrom copies another loaded copy of
 * the row into this instance.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("Devices")]
    public class DeviceDto
    {
        [Key]
        public Guid IdDevices { get; set; }
        public int AddHoursInDaylightSavings { get; set; }
        public bool AllMovsTimeAndAccess { get; set; }
        public int AnvizMode { get; set; }
        public string Code { get; set; }
        public string CommunicationLogin { get; set; }
        public string CommunicationPassword { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool DeleteMovimentsAfterImport { get; set; }
        public int DeviceTimeZone { get; set; }
        /// <summary>
        /// Enable, IsAccessDevice and IsTimeDevice are independent booleans. Nothing here stops all
        /// three from being set or cleared together.
        /// </summary>
        public bool Enable { get; set; }
        public bool Ethernet { get; set; }
        public bool ExclusiveTaskDevice { get; set; }
        public bool FleetActive { get; set; }
        public string FleetImei { get; set; }
        public string FleetPassword { get; set; }
        public string FleetURL { get; set; }
        public string FleetUsername { get; set; }
        public int GprsPort { get; set; }
        /// <summary>
        /// There are two cost-centre keys, IdCostCenter and IdCostCenterAffectation. Both are
        /// non-nullable, so an unset one holds Guid.Empty.
        /// </summary>
        public Guid IdCostCenter { get; set; }
        public Guid IdCostCenterAffectation { get; set; }
        public Guid? IdDevicesTypeBrand { get; set; }
        public Guid? IdDevicesTypeModel { get; set; }
        public bool ImportFaces { get; set; }
        public bool ImportFingerPrints { get; set; }
        public string IpAddress { get; set; }
        public bool IsAccessDevice { get; set; }
        public bool IsAdms { get; set; }
        public bool IsGPRS { get; set; }
        public bool IsIntegrated { get; set; }
        public bool IsTimeDevice { get; set; }
        public DateTime? LastCommunication { get; set; }
        public string Location { get; set; }
        public string Name { get; set; }
        public bool NeedCardConversion { get; set; }
        public bool NeedSentTwoCards { get; set; }
        public int NodeId { get; set; }
        public int Number { get; set; }
        public int NumberToAddTwoCards { get; set; }
        /// <summary>
        /// Password is an int, unlike the string CommunicationPassword and FleetPassword, so a
        /// value with leading zeros or letters cannot be held here.
        /// </summary>
        public int Password { get; set; }
        public int Port { get; set; }
        public int PortNumber { get; set; }
        public string SerialNumber { get; set; }
        public int SupremaMode { get; set; }
        public bool TimeAndAccessMovementDefinedInDevice { get; set; }
        public int TimerInterval { get; set; }
        public int TimezonePushDevices { get; set; }
        /// <summary>
        /// Type is a non-nullable Guid key, separate from the nullable brand and model keys.
        /// </summary>
        public Guid Type { get; set; }
        /// <summary>Takes every stored value of another copy of the same row.</summary>
        public void UpdateFrom(DeviceDto source)
        {
            EntityCopy.CopyValues(source, this);
        }
        public bool UseGroups { get; set; }
        public int ValueAddInSummerTime { get; set; }
    }
}
