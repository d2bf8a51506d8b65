using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyRatingScale")]
    public class PerformanceSurveyRatingScaleDto
    {
        [Key]
        public Guid IdPerformanceSurveyRatingScale { get; set; }
        public string MaxValue { get; set; }
        public string MinValue { get; set; }
    }
}
