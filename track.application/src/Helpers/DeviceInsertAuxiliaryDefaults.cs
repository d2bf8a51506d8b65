/*
 * Writes the records that must exist after a device is inserted, depending on its type: floors for
 * one device type, and one configuration row per door for two controller types.
 * PersistDefaultsAfterDeviceInsert dispatches on device.Type and returns whether the writes
 * succeeded. Types with nothing to add count as success.
 */
using System;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;

namespace track.application.Helpers
{
    /// <summary>
    /// Dados auxiliares criados após a inserção de um dispositivo.
    /// </summary>
    public static class DeviceInsertAuxiliaryDefaults
    {
        /// <summary>
        /// Escrita dos defaults conforme o tipo do dispositivo.
        /// </summary>
        public static bool PersistDefaultsAfterDeviceInsert(ICrudService crudService, DeviceDto device)
        {
            // A device with an empty id gets nothing written, since every default row is keyed by
            // that id.
            if (crudService == null || device.IdDevices == Guid.Empty)
            {
                return false;
            }

            if (device.Type == AppIdentifiers.idDevicesTypeZKEC16)
            {
                // Floors are requested with a count of 16, and this path returns true without
                // checking any result.
                Ec16FloorsHelper.EnsureDefaultEc16Floors(crudService, device.IdDevices, 16);
                return true;
            }

            if (device.Type == AppIdentifiers.idDevicesTypeZKInbio || device.Type == AppIdentifiers.idDevicesTypeZKC3)
            {
                return EnsureDefaultInbioConfiguration(crudService, device);
            }

            return true;
        }

        public static bool EnsureDefaultInbioConfiguration(ICrudService crudService, DeviceDto device)
        {
            if (crudService == null || device.IdDevices == Guid.Empty || device.IdDevicesTypeModel == null || device.IdDevicesTypeModel == Guid.Empty)
            {
                return false;
            }

            var portCount = DeviceInbioDefaultsHelper.ResolveDoorPortCountFromModel(device.IdDevicesTypeModel.Value);
            if (!DeviceInbioDefaultsHelper.IsAllowedDoorPortCount(portCount))
            {
                return false;
            }

            // If rows already exist for this device, the call does nothing and returns true, so
            // repeated calls don't duplicate doors and NodeId is left as it is.
            var existing = crudService.GetByColumn<DeviceInbioConfigurationDto>(device.IdDevices, nameof(DeviceInbioConfigurationDto.IdDevices));
            if (existing != null && existing.Count > 0)
            {
                return true;
            }

            // Doors are numbered from 1. A failed Add returns false at once, and rows added before
            // it remain.
            for (var doorNumber = 1; doorNumber <= portCount; doorNumber++)
            {
                var configuration = DeviceInbioDefaultsHelper.CreateDefaultPortConfigurationRow(device.IdDevices, doorNumber);
                if (!crudService.Add(configuration))
                {
                    return false;
                }
            }

            // NodeId is brought in line with the model's door count, so a two-door model sets it
            // to 2; no update is made when it already matches.
            if (device.NodeId != portCount)
            {
                device.NodeId = portCount;
                if (!crudService.Update(device))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
