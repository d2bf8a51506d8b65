/*
 * Records one training of one employee: the course it links to, its date, whole hours, presence
 * and efficiency flags, and created and deleted times. It also has the same descriptive fields
 * TrainingCourseDto holds.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("Training")]
    public class TrainingDto
    {
        [Key]
        public Guid IdTraining { get; set; }
        public string Area { get; set; }
        public string Certified { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateTraining { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public TrainingDeliveryType DeliveryType { get; set; }
        public string Description { get; set; }
        public bool Efficiency { get; set; }
        public string Entity { get; set; }
        public string EntityName { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdTrainingCourse { get; set; }
        public string Initiative { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Counted in whole hours, while TrainingCourseDto.DefaultMinutes counts minutes. For
        /// example, a 90-minute course cannot be stored exactly here, because 1.5 is not an int.
        /// </summary>
        public int NumberOfHours { get; set; }
        /// <summary>
        /// Presence and Efficiency are separate flags, and neither depends on the other in this
        /// class.
        /// </summary>
        public bool Presence { get; set; }
        public string ReferencePeriod { get; set; }
        public string Schedule { get; set; }
        public string Theme { get; set; }
        public string ValueTraining { get; set; }
    }
}
