using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TrainingCourse")]
    public class TrainingCourseDto
    {
        [Key]
        public Guid IdTrainingCourse { get; set; }
        public int DefaultMinutes { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool IsMandatory { get; set; }
    }
}
