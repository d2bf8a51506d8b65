/*
 * Holds one block of HtmlContent for a survey. It is placed by an integer Section and a
 * DisplayOrder, and optionally on one page through IdPerformanceSurveyPage.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveySurveyHtml")]
    public class PerformanceSurveySurveyHtmlDto
    {
        [Key]
        public Guid IdPerformanceSurveySurveyHtml { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public int DisplayOrder { get; set; }
        public string HtmlContent { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public Guid? IdPerformanceSurveyPage { get; set; }
        public int Section { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
