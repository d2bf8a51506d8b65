/*
 * Holds one XML layout for a named Screen of a park kiosk template, linked through
 * IdParkKioskTemplates, with creation, update and optional deletion times.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ParkKioskTemplateLayoutDto
    {
        public DateTime CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DocumentXml { get; set; }
        public Guid IdParkKioskTemplateLayouts { get; set; }
        public Guid IdParkKioskTemplates { get; set; }
        public string Screen { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
