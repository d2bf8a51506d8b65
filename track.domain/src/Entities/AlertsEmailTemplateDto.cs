/*
 * Holds one row of the AlertsEmailTemplates table: a template stored as a Name and Value pair
 * under a Guid key.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AlertsEmailTemplates")]
    public class AlertsEmailTemplateDto
    {
        [Key]
        public Guid IdAlertsEmailTemplates { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
