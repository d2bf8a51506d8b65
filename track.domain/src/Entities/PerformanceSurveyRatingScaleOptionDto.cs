/*
 * Holds one option of a rating scale, linked by IdPerformanceSurveyRatingScale, with a decimal
 * NumericValue. DisplayOrder is a string, so it sorts as text.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyRatingScaleOption")]
    public class PerformanceSurveyRatingScaleOptionDto
    {
        [Key]
        public Guid IdPerformanceSurveyRatingScaleOption { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DisplayOrder { get; set; }
        public Guid IdPerformanceSurveyRatingScale { get; set; }
        public decimal NumericValue { get; set; }
    }
}
