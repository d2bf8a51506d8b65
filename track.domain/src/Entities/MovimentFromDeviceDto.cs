/*
 * Holds one MovimentsFromDevice row. Apart from the key and the three dates, every field is a
 * string, including the device, door, event, mode, work code and Imported values.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("MovimentsFromDevice")]
    public class MovimentFromDeviceDto
    {
        [Key]
        public Guid IdMovimentsFromDevice { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DoorID { get; set; }
        /// <summary>
        /// DwDate is filled from AppConstants.GetMinimunDate() per instance, while CreatedAt and
        /// DeletedAt stay null until set.
        /// </summary>
        public DateTime DwDate { get; set; } = AppConstants.GetMinimunDate();
        public string DwEnrollNumber { get; set; }
        public string DwInOUTMode { get; set; }
        public string DwVerifyMode { get; set; }
        public string DwWorkCode { get; set; }
        public string EventType { get; set; }
        public string IdDevices { get; set; }
        /// <summary>
        /// Imported is a string, not a bool, so this class does not fix which values count as
        /// imported.
        /// </summary>
        public string Imported { get; set; }
        public string TnaEvent { get; set; }
    }
}
