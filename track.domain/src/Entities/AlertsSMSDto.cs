/*
 * Holds one row of the AlertsSMS table: a text message for an employee alert and its number.
 * Unlike the email row, DateSend is not nullable and starts at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AlertsSMS")]
    public class AlertsSMSDto
    {
        [Key]
        public Guid IdAlertsSMS { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime DateSend { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeesAlerts { get; set; }
        public string MessageToSend { get; set; }
        public string NumberToSend { get; set; }
    }
}
