/*
 * Holds one row of the Alerts table: an alert of a given type with its timing (date, time, repeat
 * days, day of month) and the last time it was processed. It also holds the email and SMS
 * templates and targets for employees, superiors and fixed addresses.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Alerts")]
    public class AlertDto
    {
        [Key]
        public Guid IdAlerts { get; set; }
        public int Active { get; set; }
        public bool AssociateWithNewEmployees { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public int DayOfMonth { get; set; }
        public string DaysToRepeat { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// Employee templates are kept apart from the Superior templates, so each audience gets its
        /// own subject, body and SMS text.
        /// </summary>
        public string EmployeesBodyTemplate { get; set; }
        public string EmployeesSmsBodyTemplate { get; set; }
        public string EmployeesSubjectTemplate { get; set; }
        public Guid IdAlertType { get; set; }
        /// <summary>
        /// Starts at AppConstants.GetMinimunDate() rather than the DateTime default, so a new alert
        /// carries the shared minimum date until something sets it.
        /// </summary>
        public DateTime LastProcess { get; set; } = AppConstants.GetMinimunDate();
        public bool MergeEmailsIntoOne { get; set; }
        public string Name { get; set; }
        public bool OneTimePerMonth { get; set; }
        public bool OnlySendIfEmployeeHasFingerPrint { get; set; }
        public bool OnlySendOnScheduledTime { get; set; }
        public string Properties { get; set; }
        public int Repeat { get; set; }
        public bool SendToEmployees { get; set; }
        public bool SendToEmployeesSMS { get; set; }
        public string SendToSpecificEmail { get; set; }
        public string SendToSpecificSMS { get; set; }
        public bool SendToSuperior { get; set; }
        public bool SendToSuperiorSMS { get; set; }
        public string SuperiorBodyTemplate { get; set; }
        public string SuperiorSmsBodyTemplate { get; set; }
        public string SuperiorSubjectTemplate { get; set; }
        public string Time { get; set; }
    }
}
