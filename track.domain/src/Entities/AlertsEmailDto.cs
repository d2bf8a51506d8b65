/*
 * Holds one row of the AlertsEmail table: an email built for an employee alert, with recipients,
 * subject, body and an optional attachment path. DateSend stays null until a send date is set.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AlertsEmail")]
    public class AlertsEmailDto
    {
        [Key]
        public Guid IdAlertsEmail { get; set; }
        public string AttachPath { get; set; }
        public string BodyToSend { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DateSend { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string EmailsToSend { get; set; }
        public Guid IdEmployeesAlerts { get; set; }
        public string SubjecToSend { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
