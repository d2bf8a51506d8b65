/*
 * Holds one rating scale with optional decimal minimum and maximum values and an optional deletion
 * time. Its options link back to it through IdPerformanceSurveyRatingScale.
 */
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
        public DateTime? DeletedAt { get; set; }
        public decimal? MaxValue { get; set; }
        public decimal? MinValue { get; set; }
    }
}
