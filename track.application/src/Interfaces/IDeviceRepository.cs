/*
 * Declares device queries and updates: the devices listed for a user, command lists per device,
 * event and employee-by-terminal reports, and writes to communication, version and monitor fields.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Pages;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Interfaces
{
    public interface IDeviceRepository
    {
        List<DeviceDto> GetDeviceListDtoByUser(Guid idUsers);
        /// <summary>
        /// Adds an isAdmin flag to the single-argument lookup above.
        /// </summary>
        List<DeviceDto> GetDeviceListDtoByUser(Guid idUsers, bool isAdmin);

        /// <summary>
        /// completionFilter defaults to DeviceCommandsCompletionFilter.All when the caller omits
        /// it.
        /// </summary>
        List<CommandsDeviceDto> GetCommandsDeviceListDtoByDevice(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, DeviceCommandsCompletionFilter completionFilter = DeviceCommandsCompletionFilter.All);
        List<CommandsDeviceDto> GetCommandsDeviceDtoByDevice(Guid idDevice, bool all);

        bool UpdateDeviceLastCommunication(Guid idDevice, DateTime updatedAt);

        bool UpdateDevicePushVersion(Guid idDevice, string pushVersion, DateTime updatedAt);

        /// <summary>
        /// Only the device id, lastCommunication and updatedAt are required. The other fields
        /// default to null, and dateFmtFunOn is a nullable bool.
        /// </summary>
        bool UpdateDeviceMonitorFields(
            Guid idDevices,
            DateTime lastCommunication,
            DateTime updatedAt,
            string ipAddress = null,
            string pushVersion = null,
            string multiBioData = null,
            string multiBioPhoto = null,
            string multiBioVersion = null,
            bool? dateFmtFunOn = null);

        List<DeviceEventListRowDto> GetDeviceEventsForDevices(List<Guid> idDeviceList, DateTime startDate, DateTime endDate, int maxRows);

        List<EmployeesByTerminalConsultRowDto> GetEmployeesByTerminalConsult(List<Guid> idDeviceList);
    }
}
