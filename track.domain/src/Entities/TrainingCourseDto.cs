/*
 * Describes a training course: its name, theme, area, entity, description, delivery type and
 * mandatory flag, a default length in minutes, and text fields for certification, schedule, value
 * and reference period.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("TrainingCourse")]
    public class TrainingCourseDto
    {
        [Key]
        public Guid IdTrainingCourse { get; set; }
        public string Area { get; set; }
        public string Certified { get; set; }
        /// <summary>
        /// A whole number of minutes: for example, 120 for a two-hour course.
        /// </summary>
        public int DefaultMinutes { get; set; }
        public DateTime? DeletedAt { get; set; }
        public TrainingDeliveryType DeliveryType { get; set; }
        public string Description { get; set; }
        public string Entity { get; set; }
        public string EntityName { get; set; }
        public string Initiative { get; set; }
        public bool IsMandatory { get; set; }
        public string Name { get; set; }
        public string ReferencePeriod { get; set; }
        public string Schedule { get; set; }
        public string Theme { get; set; }
        public string ValueTraining { get; set; }
    }
}
