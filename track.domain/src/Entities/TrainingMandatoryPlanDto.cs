/*
 * Defines a mandatory training plan: a name, an area, an active flag, the minutes required, months
 * of validity, days of advance alert and an optional single course.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TrainingMandatoryPlan")]
    public class TrainingMandatoryPlanDto
    {
        [Key]
        public Guid IdTrainingMandatoryPlan { get; set; }
        public int AlertDaysBefore { get; set; }
        public string Area { get; set; }
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// This field is nullable. Courses can also be tied to a plan through
        /// TrainingMandatoryPlanCourseDto rows.
        /// </summary>
        public Guid? IdTrainingCourse { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public int RequiredMinutes { get; set; }
        public int ValidityMonths { get; set; }
    }
}
