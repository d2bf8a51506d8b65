/*
 * Holds a kiosk template's name, active flag, revision number and JSON document. Unlike most
 * entities here, it carries no TableName or Key attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ParkKioskTemplateDto
    {
        public bool Active { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DocumentJson { get; set; }
        public Guid IdParkKioskTemplates { get; set; }
        public string Name { get; set; }
        public int Revision { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
