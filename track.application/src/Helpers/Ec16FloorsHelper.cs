/*
 * Converts EC16 floor numbers 1 to 16 to and from a 16-bit mask, where floor n is bit n-1, and
 * builds SQL filters and selection DTOs from that mask. It also manages each device's per-floor
 * configuration rows through ICrudService. BuildDeviceAccessSelectionList turns EC16 devices into
 * a single floor mask and hands every other device to InbioDoorsHelper. EnsureDefaultEc16Floors
 * and CreateDefaultFloorRows share the default constants and the "Andar N" naming, which
 * GetEc16FloorName also uses as its fallback, so a changed default has to be changed in all of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;

namespace track.application.Helpers
{
    public static class Ec16FloorsHelper
    {
        public const int DefaultDoorDriverTime = 5;
        public const int DefaultDoorKeepOpenTimeZone = 0;
        public const int DefaultDoorValidTimeZoneNumber = 1;
        /// <summary>
        /// Floor 1 maps to 1, floor 3 to 4 and floor 16 to 32768. Numbers outside 1..16 give 0, so
        /// they add nothing to a mask.
        /// </summary>
        public static int FloorToBit(int floorNumber)
        {
            if (floorNumber < 1 || floorNumber > 16)
            {
                return 0;
            }

            return 1 << (floorNumber - 1);
        }

        /// <summary>
        /// ORs the floor bits together, so duplicates and out-of-range numbers have no effect:
        /// floors 1, 3, 3 and 20 give 5. Null input gives 0.
        /// </summary>
        public static int BuildEc16FloorsMask(IEnumerable<int> floorNumbers)
        {
            var mask = 0;
            if (floorNumbers == null)
            {
                return mask;
            }

            foreach (var floorNumber in floorNumbers)
            {
                mask |= FloorToBit(floorNumber);
            }

            return mask;
        }

        /// <summary>
        /// Reverses BuildEc16FloorsMask: mask 5 gives [1, 3], always in ascending order. Bits above
        /// the sixteenth are ignored.
        /// </summary>
        public static List<int> GetFloorsFromEc16Mask(int floorsInEc16)
        {
            var floors = new List<int>();
            for (var floorNumber = 1; floorNumber <= 16; floorNumber++)
            {
                if ((floorsInEc16 & (1 << (floorNumber - 1))) != 0)
                {
                    floors.Add(floorNumber);
                }
            }

            return floors;
        }

        /// <summary>
        /// Produces a clause that matches rows whose column has every bit of searchMask set; for
        /// example, mask 5 gives AND (col &amp; 5) = 5. Zero or negative masks give an empty
        /// string, so no floor filter is added. The text starts with AND, so it must follow an
        /// existing condition.
        /// </summary>
        public static string GetEc16FloorsSqlFilter(string columnName, int searchMask)
        {
            if (searchMask <= 0)
            {
                return string.Empty;
            }

            return $"AND ({columnName} & {searchMask}) = {searchMask}";
        }

        public static List<DeviceDoorsSelectionDto> BuildDeviceAccessSelectionList(IEnumerable<DeviceWithInbioDto> selected)
        {
            var result = new List<DeviceDoorsSelectionDto>();
            if (selected == null)
            {
                return result;
            }

            // Null entries are dropped and rows are grouped per device; the device type is read
            // only from the first row of each group.
            var groups = selected.Where(x => x != null).GroupBy(x => x.IdDevices);
            foreach (var group in groups)
            {
                var firstItem = group.First();
                if (DomainLogicHelper.IsZkEc16Device(firstItem.Type))
                {
                    // For EC16, the DoorNumber text is read as a floor number. Non-numeric values
                    // and numbers outside 1..16 are dropped, and the whole group becomes one entry
                    // with DoorsInbio 0.
                    var floors = group.Select(x => int.TryParse(x.DoorNumber, out var floorNumber) ? floorNumber : 0)
                                      .Where(floorNumber => floorNumber >= 1 && floorNumber <= 16);
                    result.Add(new DeviceDoorsSelectionDto
                    {
                        IdDevices = firstItem.IdDevices,
                        DoorsInbio = 0,
                        FloorsInEc16 = BuildEc16FloorsMask(floors)
                    });
                }
                else
                {
                    result.AddRange(InbioDoorsHelper.BuildDoorsInbioList(group));
                }
            }

            return result;
        }

        /// <summary>
        /// Leaves the device untouched when it already has at least floorCount rows. Otherwise it
        /// deletes all the device's rows and recreates floors 1..floorCount with default values, so
        /// custom names and settings on a partial set are lost. Example: 10 existing rows and
        /// floorCount 16 means 10 deletes and 16 inserts. A null service, Guid.Empty or a
        /// floorCount below 1 does nothing.
        /// </summary>
        public static void EnsureDefaultEc16Floors(ICrudService crudService, Guid idDevices, int floorCount = 16)
        {
            if (crudService == null || idDevices == Guid.Empty || floorCount < 1)
            {
                return;
            }

            var existingOrdered = crudService.GetByColumn<DeviceEc16FloorConfigurationDto>(
                idDevices,
                "IdDevices",
                CrudOrderBy.Ascending("FloorNumber"));

            if (existingOrdered != null && existingOrdered.Count >= floorCount)
            {
                return;
            }

            var existing = crudService.GetByColumn<DeviceEc16FloorConfigurationDto>(idDevices, "IdDevices");
            if (existing != null)
            {
                foreach (var floorConfiguration in existing)
                {
                    crudService.Delete<DeviceEc16FloorConfigurationDto>(floorConfiguration.IdDevicesEc16FloorConfigurations);
                }
            }

            // This can be Guid.Empty when no time zone has Number 1; the rows are still written.
            var defaultTimeZoneId = ResolveDefaultTimeZoneId(crudService);
            for (var floorNumber = 1; floorNumber <= floorCount; floorNumber++)
            {
                crudService.Add(new DeviceEc16FloorConfigurationDto
                {
                    IdDevices = idDevices,
                    FloorNumber = floorNumber,
                    FloorName = "Andar " + floorNumber,
                    DoorDriverTime = DefaultDoorDriverTime,
                    DoorKeepOpenTimeZone = DefaultDoorKeepOpenTimeZone,
                    IdTimeZones = defaultTimeZoneId
                });
            }
        }

        /// <summary>Devolve o primeiro fuso associado à zona 1 para preenchimento local dos andares.</summary>
        public static Guid ResolveDefaultTimeZoneId(ICrudService crudService)
        {
            if (crudService == null)
            {
                return Guid.Empty;
            }

            var timeZones = crudService.GetAll<TimeZoneDto>();
            if (timeZones == null)
            {
                return Guid.Empty;
            }

            // Takes the first time zone whose Number equals DefaultDoorValidTimeZoneNumber; no
            // match, like a null list, gives Guid.Empty.
            var zone1 = timeZones.FirstOrDefault(t => t.Number == DefaultDoorValidTimeZoneNumber);
            return zone1?.IdTimeZones ?? Guid.Empty;
        }

        /// <summary>Linhas locais por omissão, sem gravar.</summary>
        public static List<DeviceEc16FloorConfigurationDto> CreateDefaultFloorRows(Guid idDevices, int floorCount, Guid defaultTimeZoneId)
        {
            // Builds the same field values that EnsureDefaultEc16Floors writes. A floorCount of 0
            // or less gives an empty list.
            var list = new List<DeviceEc16FloorConfigurationDto>();
            for (var floorNumber = 1; floorNumber <= floorCount; floorNumber++)
            {
                list.Add(new DeviceEc16FloorConfigurationDto
                {
                    IdDevices = idDevices,
                    FloorNumber = floorNumber,
                    FloorName = "Andar " + floorNumber,
                    DoorDriverTime = DefaultDoorDriverTime,
                    DoorKeepOpenTimeZone = DefaultDoorKeepOpenTimeZone,
                    IdTimeZones = defaultTimeZoneId
                });
            }

            return list;
        }

        /// <summary>
        /// Returns the saved name of the first row with that floor number. A blank saved name, no
        /// matching row, a null service or Guid.Empty falls back to "Andar " plus the number.
        /// </summary>
        public static string GetEc16FloorName(ICrudService crudService, Guid idDevice, int floorNumber)
        {
            if (crudService == null || idDevice == Guid.Empty)
            {
                return "Andar " + floorNumber;
            }

            var rows = crudService.GetByColumn<DeviceEc16FloorConfigurationDto>(
                idDevice,
                "IdDevices",
                CrudOrderBy.Ascending("FloorNumber"));
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row.FloorNumber == floorNumber && !string.IsNullOrWhiteSpace(row.FloorName))
                    {
                        return row.FloorName;
                    }
                }
            }

            return "Andar " + floorNumber;
        }
    }
}
