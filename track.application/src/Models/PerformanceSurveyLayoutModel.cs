/*
 * Groups a survey's pages, question links and HTML blocks into one layout object, with each list
 * starting empty rather than null.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Models
{
    public class PerformanceSurveyLayoutModel
    {
        public List<PerformanceSurveyPageDto> Pages { get; set; } = new();
        public List<PerformanceSurveyQuestionSurveyDto> QuestionLinks { get; set; } = new();
        public List<PerformanceSurveySurveyHtmlDto> HtmlBlocks { get; set; } = new();
    }
}
