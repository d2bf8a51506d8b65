/*
 * Holds one row of the CloudService table: a job of a given type with its timing settings, SQL
 * connection fields and last and next run stamps. GetNextRunDate hands the timing fields to
 * Conversions.GetNextRunDate and returns the result. Storing that result in NextRun is left to the
 * caller.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [TableName("CloudService")]
    public class CloudServiceDto
    {
        [Key]
        public Guid IdCloudService { get; set; }
        public int Active { get; set; }
        public bool AllEmployees { get; set; }
        public string ApiUrl { get; set; }
        public string CompanyCode { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int DayOfMonth { get; set; }
        public string DaysToRepeat { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string FileName { get; set; }
        public DateTime GetNextRunDate()
        {
            // Repeat is an int, and only the value 1 is passed on as true, so 0, 2 or any other
            // value all count as not repeating. The text forms Time, TimeToRepeat and
            // RepeatDuration are passed, not their DateTime twins.
            return Conversions.GetNextRunDate(Repeat == 1, Date, DaysToRepeat, Time, RepeatTime, TimeToRepeat, RepeatDuration, OneTimePerMonth, DayOfMonth);
        }
        public Guid IdCloudServiceType { get; set; }
        public DateTime LastRun { get; set; } = AppConstants.GetMinimunDate();
        public string Name { get; set; }
        public DateTime NextRun { get; set; } = AppConstants.GetMinimunDate();
        public int NumberDaysBack { get; set; }
        public bool OneTimePerMonth { get; set; }
        public bool OnlyFromLastExport { get; set; }
        public int Repeat { get; set; }
        public string RepeatDuration { get; set; }
        /// <summary>
        /// Time, TimeToRepeat and RepeatDuration each have a DateTime twin, and nothing here keeps
        /// a string and its twin in step.
        /// </summary>
        public DateTime RepeatDurationDateTime { get; set; } = AppConstants.GetMinimunDate();
        public bool RepeatTime { get; set; }
        public string SqlDatabase { get; set; }
        public string SqlInstance { get; set; }
        public string SqlLogin { get; set; }
        public string SqlPass { get; set; }
        public string Time { get; set; }
        public DateTime TimeDateTime { get; set; } = AppConstants.GetMinimunDate();
        public string TimeToRepeat { get; set; }
        public DateTime TimeToRepeatDateTime { get; set; } = AppConstants.GetMinimunDate();
    }
}
