/*
 * Links one training course to one mandatory plan, one row per pair, with a nullable deletion
 * time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TrainingMandatoryPlanCourse")]
    public class TrainingMandatoryPlanCourseDto
    {
        [Key]
        public Guid IdTrainingMandatoryPlanCourse { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdTrainingCourse { get; set; }
        public Guid IdTrainingMandatoryPlan { get; set; }
    }
}
