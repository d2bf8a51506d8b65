/*
 * Models that back the survey response form. The form package holds the assignment, the survey,
 * participant names, questions, header and footer HTML blocks, and evaluation-type weights. Its
 * pages are built from ordered content items, each of which carries an HTML block slot, a question
 * slot and an IsHtml flag. Tree-row, pending-file, score-result and group-score types carry the
 * data for layout editing, evidence uploads and score calculation.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Models
{
    /// <summary>
    /// Both HtmlBlock and Question have no initializer and can be null. IsHtml is a separate flag,
    /// and DisplayOrder is a plain int with no uniqueness enforced here.
    /// </summary>
    public class PerformanceSurveyResponsePageContentItem
    {
        public int DisplayOrder { get; set; }
        public bool IsHtml { get; set; }
        public PerformanceSurveySurveyHtmlDto HtmlBlock { get; set; }
        public PerformanceSurveyResponseQuestionModel Question { get; set; }
    }

    public class PerformanceSurveyResponsePageModel
    {
        public PerformanceSurveyPageDto Page { get; set; } = new();
        public List<PerformanceSurveyResponsePageContentItem> ContentItems { get; set; } = new();
    }

    public class PerformanceSurveyLayoutTreeRow
    {
        /// <summary>
        /// Each new instance gets a fresh Guid unless the caller assigns one. ParentId is nullable,
        /// so a row can exist without a parent id.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public Guid? ParentId { get; set; }
        public PerformanceSurveyLayoutNodeType NodeType { get; set; }
        public string DisplayText { get; set; } = string.Empty;
        public string ItemTypeLabel { get; set; } = string.Empty;
        public string QuestionTypeLabel { get; set; } = string.Empty;
        public string EvaluationTypeLabel { get; set; } = string.Empty;
        public int DisplayOrder { get; set; }
        public PerformanceSurveyQuestionSurveyDto QuestionLink { get; set; }
        public PerformanceSurveySurveyHtmlDto HtmlBlock { get; set; }
    }

    /// <summary>Janela de visibilidade do questionário — período do funcionário em edição (ou da criação); prazo de preenchimento.</summary>
    public sealed class PerformanceSurveyPeriodWindow
    {
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }

    /// <summary>
    /// The scalar DTOs and lists default to new empty instances, so a freshly built package has no
    /// null collections. IsReadOnly and IsPreview both default to false.
    /// </summary>
    public class PerformanceSurveyResponseFormPackage
    {
        public PerformanceSurveyAssignmentDto Assignment { get; set; } = new();
        public PerformanceSurveyDto Survey { get; set; } = new();
        public string SubjectEmployeeName { get; set; } = string.Empty;
        public string EvaluatorEmployeeName { get; set; } = string.Empty;
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Null when no submission id has been set.
        /// </summary>
        public Guid? IdPerformanceSurveySubmission { get; set; }
        public List<PerformanceSurveyResponseQuestionModel> Questions { get; set; } = new();
        public List<PerformanceSurveySurveyHtmlDto> HeaderHtmlBlocks { get; set; } = new();
        public List<PerformanceSurveySurveyHtmlDto> FooterHtmlBlocks { get; set; } = new();
        public bool IsPreview { get; set; }
        public List<PerformanceSurveyResponsePageModel> Pages { get; set; } = new();
        public List<PerformanceSurveyEvaluationTypeSurveyDto> EvaluationTypeWeights { get; set; } = new();
    }

    public class PerformanceSurveyPendingEvidenceFile
    {
        public Guid FileId { get; set; }
        public string FileName { get; set; } = string.Empty;
        public string ContentType { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to an empty byte array, so a file that has not been filled in has zero length
        /// rather than a null buffer.
        /// </summary>
        public byte[] FileBytes { get; set; } = Array.Empty<byte>();
    }

    public class PerformanceSurveyResponseQuestionModel
    {
        public PerformanceSurveyQuestionSurveyDto QuestionSurvey { get; set; } = new();
        public PerformanceSurveyQuestionDto Question { get; set; } = new();
        public List<PerformanceSurveyQuestionOptionDto> QuestionOptions { get; set; } = new();
        public List<PerformanceSurveyRatingScaleOptionDto> ScaleOptions { get; set; } = new();
        /// <summary>
        /// RatingScale and ExistingAnswer have no initializer and stay null until set, unlike the
        /// list members of this class, which start empty.
        /// </summary>
        public PerformanceSurveyRatingScaleDto RatingScale { get; set; }
        public PerformanceSurveyAnswerDto ExistingAnswer { get; set; }
        public List<PerformanceSurveyAnswerOptionDto> ExistingAnswerOptions { get; set; } = new();
        public List<PerformanceSurveyAnswerEvidenceDto> ExistingEvidences { get; set; } = new();
    }

    public class PerformanceSurveyScoreCalculationResult
    {
        /// <summary>
        /// Nullable, so a calculation can return no average while still listing per-type scores.
        /// </summary>
        public decimal? WeightedAverage { get; set; }
        public List<PerformanceSurveySubmissionEvaluationTypeScoreDto> EvaluationTypeScores { get; set; } = new();
    }

    public class PerformanceSurveyGroupScoreInput
    {
        public Guid IdPerformanceSurvey { get; set; }
        /// <summary>
        /// Percentage is an int, and the submission average is nullable when a submission has no
        /// average.
        /// </summary>
        public int Percentage { get; set; }
        public decimal? SubmissionWeightedAverage { get; set; }
    }
}
