using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Helpers
{
    /// <summary>
    /// Inbio controllers address their doors 1 to 4 as bits of an int mask, where bit n-1 stands
    /// for door n, the way Ec16FloorsHelper does for EC16 floors.
    /// </summary>
    public static class InbioDoorsHelper
    {
        public const int MaxDoors = 4;

        /// <summary>
        /// One selection per device, with the mask of the doors chosen on it.
        /// </summary>
        public static List<DeviceDoorsSelectionDto> BuildDoorsInbioList(IEnumerable<DeviceWithInbioDto> selected)
        {
            var result = new List<DeviceDoorsSelectionDto>();
            if (selected == null)
                return result;

            foreach (var group in selected.Where(x => x != null).GroupBy(x => x.IdDevices))
            {
                var mask = 0;
                foreach (var item in group)
                {
                    if (int.TryParse(item.DoorNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out var door) && door >= 1 && door <= MaxDoors)
                        mask |= 1 << (door - 1);
                }

                result.Add(new DeviceDoorsSelectionDto { IdDevices = group.Key, DoorsInbio = mask, FloorsInEc16 = 0 });
            }

            return result;
        }

        /// <summary>
        /// The stored door masks that hold every door of the given mask, for an SQL IN list: mask
        /// 1 gives "1, 3, 5, 7, 9, 11, 13, 15".
        /// </summary>
        public static string GetDoorsInbioToQuery(int doorsInbio)
        {
            var all = (1 << MaxDoors) - 1;
            var values = Enumerable.Range(1, all).Where(value => (value & doorsInbio) == doorsInbio);
            return string.Join(", ", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The device name followed by the names of the doors (Inbio) or floors (EC16) of its
        /// mask, e.g. "Entrada (Porta 1, Porta 3)"; the bare name when the mask is empty.
        /// </summary>
        public static string FormatDeviceWithAssignedDoors(
            string deviceName,
            Guid idDevicesType,
            int doorsInBio,
            int floorsInEc16,
            IEnumerable<DeviceInbioConfigurationDto> inbioConfigurations,
            IEnumerable<DeviceEc16FloorConfigurationDto> ec16Configurations)
        {
            var names = new List<string>();
            if (DomainLogicHelper.IsZkEc16Device(idDevicesType) || floorsInEc16 > 0)
            {
                foreach (var floor in Ec16FloorsHelper.GetFloorsFromEc16Mask(floorsInEc16))
                {
                    var configuration = ec16Configurations?.FirstOrDefault(c => c.FloorNumber == floor);
                    names.Add(string.IsNullOrWhiteSpace(configuration?.FloorName) ? "Andar " + floor : configuration.FloorName);
                }
            }
            else
            {
                for (var door = 1; door <= MaxDoors; door++)
                {
                    if ((doorsInBio & (1 << (door - 1))) == 0)
                        continue;

                    names.Add(GetDoorName(door, inbioConfigurations));
                }
            }

            return names.Count == 0 ? deviceName ?? string.Empty : $"{deviceName} ({string.Join(", ", names)})";
        }

        /// <summary>
        /// The device name and the name of the door a movement came through, e.g. "Entrada -
        /// Porta 2"; the bare name when the movement has no door.
        /// </summary>
        public static string FormatDeviceWithMovementDoor(string deviceName, int doorId, IEnumerable<DeviceInbioConfigurationDto> configurations)
        {
            if (doorId <= 0)
                return deviceName ?? string.Empty;

            return $"{deviceName} - {GetDoorName(doorId, configurations)}";
        }

        private static string GetDoorName(int door, IEnumerable<DeviceInbioConfigurationDto> configurations)
        {
            var text = door.ToString(CultureInfo.InvariantCulture);
            var configuration = configurations?.FirstOrDefault(c => string.Equals(c.DoorNumber?.Trim(), text, StringComparison.Ordinal));
            return string.IsNullOrWhiteSpace(configuration?.DoorName) ? text : configuration.DoorName.Trim();
        }
    }
}
