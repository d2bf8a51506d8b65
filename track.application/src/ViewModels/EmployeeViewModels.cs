/*
 * Groups small data holders for dashboard rows, dashboard employee options, entry totals per zone
 * or per device, and the rows produced by parsing a device movement file. The parse result pairs a
 * list of rows with a single flag for line errors.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public sealed class DashboardMailRowViewModel
    {
        public Guid IdMailBox { get; set; }
        public string OccurrenceDate { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
        public int ReadCount { get; set; }
        public int UnreadCount { get; set; }
    }
    public sealed class DashboardEmployeeOptionViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
    public class TotalDistinctEntriesByZonesViewModel
    {
        public int Total { get; set; }
        public string Name { get; set; } = String.Empty;
    }
    public class TotalDistinctEntriesByDevicesViewModel
    {
        public int Total { get; set; }
        public string Name { get; set; } = String.Empty;
    }
    public sealed class DeviceMovementFileParseResult
    {
        /// <summary>
        /// This is a single flag for the whole file and records no per-line detail. The rows list
        /// starts empty, never null.
        /// </summary>
        public bool HasLineErrors { get; set; }
        public List<DeviceMovementSyncRowVm> Rows { get; set; } = new List<DeviceMovementSyncRowVm>();
    }
    public sealed class DeviceMovementSyncRowVm
    {
        /// <summary>
        /// Each instance gets a fresh Guid when it is created, and the Key attribute marks it as
        /// the identity. Rows stay distinct even when IdMovimentsFromDevice repeats or is empty.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RowId { get; set; } = Guid.NewGuid();
        public Guid IdMovimentsFromDevice { get; set; }
        public Guid IdDevices { get; set; }
        public string DeviceName { get; set; } = string.Empty;
        public string DwEnrollNumber { get; set; } = string.Empty;
        public string DwVerifyMode { get; set; } = string.Empty;
        public string DwInOUTMode { get; set; } = string.Empty;
        public string DwWorkCode { get; set; } = string.Empty;
        public DateTime DwDate { get; set; }
        public string DoorID { get; set; } = string.Empty;
        public string TnaEvent { get; set; } = string.Empty;
        public string EventType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public DateTime? CreatedAt { get; set; }

        public int Imported { get; set; }

        /// <summary>
        /// This is true only when Imported is exactly 1, and any other number reads as false.
        /// </summary>
        public bool ImportedFlag => Imported == 1;

        public bool FromStaging { get; set; }
    }
}
