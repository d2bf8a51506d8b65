/*
 * Two plain result types. One holds an employee's weekday minutes consumed, Saturday minutes
 * consumed and truck station count. The other holds a conversion outcome as a success flag, a
 * converted-employee count and a message.
 */
using System;

namespace track.application.Models
{
    public class TruckStationConvertedMinutesRow
    {
        public Guid IdEmployee { get; set; }
        public int WeekdayMinutesConsumed { get; set; }
        public int SaturdayMinutesConsumed { get; set; }
        public int TruckStationCount { get; set; }
    }

    public class TruckStationConvertResult
    {
        public bool Success { get; set; }
        public int ConvertedEmployees { get; set; }
        public string Message { get; set; } = string.Empty;
    }
}
