using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEmployee")]
    public class PerformanceSurveyEmployeeDto
    {
        [Key]
        public Guid IdPerformanceSurveyEmployee { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
    }
}
