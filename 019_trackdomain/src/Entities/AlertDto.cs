using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Alerts")]
    public class AlertDto
    {
        [Key]
        public Guid IdAlerts { get; set; }
        public int Active { get; set; }
        public DateTime Date { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdAlertType { get; set; }
        public DateTime LastProcess { get; set; }
        public bool MergeEmailsIntoOne { get; set; }
        public DateTime Properties { get; set; }
        public int Repeat { get; set; }
        public bool SendToEmployees { get; set; }
        public bool SendToEmployeesSMS { get; set; }
        public bool SendToSuperior { get; set; }
        public bool SendToSuperiorSMS { get; set; }
    }
}
