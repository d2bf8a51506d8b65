/*
 * Carries one event row from a device, with the Dw-prefixed values, the door and the event fields
 * kept as strings that default to empty.
 */
using System;
namespace track.application.Dtos.Reports
{
    public sealed class ReportDeviceMovimentsFromDeviceRowDto
    {
        public DateTime DwDate { get; set; }
        public string DeviceName { get; set; } = "";
        public string DwEnrollNumber { get; set; } = "";
        public string DwVerifyMode { get; set; } = "";
        public string DwInOUTMode { get; set; } = "";
        public string DwWorkCode { get; set; } = "";
        public string DoorID { get; set; } = "";
        public string TnaEvent { get; set; } = "";
        public string EventType { get; set; } = "";
        public string Description { get; set; } = "";
        /// <summary>
        /// CreatedAt is nullable, unlike DwDate, which is DateTime.MinValue when it is never set.
        /// </summary>
        public DateTime? CreatedAt { get; set; } 
    }
}
