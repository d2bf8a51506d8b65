/*
 * Records one temperature reading: the employee, the device, when it was taken, a double
 * temperature, an int Mask and Number, and a deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TemperatureRecord")]
    public class TemperatureRecordDto
    {
        [Key]
        public Guid IdTemperatureRecord { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdEmployees { get; set; }
        public int Mask { get; set; }
        public int Number { get; set; }
        /// <summary>
        /// A double, with no unit or range enforced in this class.
        /// </summary>
        public double Temperature { get; set; }
    }
}
