/*
 * Record with a TableName attribute for ScalesServicesSchedules: ties a schedule to a scales
 * service with an employee count, compensation hours and one boolean each for Dom, Seg, Ter, Qua,
 * Qui, Sex, Sab and Fer.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ScalesServicesSchedules")]
    public class ScaleServiceScheduleDto
    {
        public bool Dom { get; set; }
        public bool Fer { get; set; }
        [Key]
        public Guid IdScalesServicesSchedules { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public Guid IdSchedules { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
        public bool Qua { get; set; }
        public bool Qui { get; set; }
        public bool Sab { get; set; }
        public bool Seg { get; set; }
        public bool Sex { get; set; }
        public bool Ter { get; set; }
    }
}
