/*
 * Holds one named page of a survey, ordered among that survey's pages by DisplayOrder. Question
 * placements and HTML blocks point to it through a nullable IdPerformanceSurveyPage.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyPage")]
    public class PerformanceSurveyPageDto
    {
        [Key]
        public Guid IdPerformanceSurveyPage { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public int DisplayOrder { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public string Name { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
