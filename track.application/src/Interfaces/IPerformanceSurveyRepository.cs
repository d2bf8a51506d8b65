/*
 * Declares the performance survey data-access contract. It covers questions, layout, evaluation
 * types and groups, employee pools, assignments, submissions with answers, options and evidences,
 * scoring, result consults and dashboard counts. Replace methods take the complete new set for one
 * survey or group. Assignment draft and completion calls take both the assignment id and the
 * evaluator id, while the view and preview packages take a single id.
 */
using System;
using System.Collections.Generic;
using track.application.Models;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Interfaces
{
    public interface IPerformanceSurveyRepository
    {
        List<PerformanceSurveyQuestionSurveyDto> GetSurveyQuestions(Guid idPerformanceSurvey);
        PerformanceSurveyLayoutModel GetSurveyLayout(Guid idPerformanceSurvey);
        /// <summary>
        /// The whole layout model is passed at once for the given survey.
        /// </summary>
        bool ReplaceSurveyLayout(Guid idPerformanceSurvey, PerformanceSurveyLayoutModel layout);
        List<PerformanceSurveyEvaluationTypeSurveyDto> GetSurveyEvaluationTypes(Guid idPerformanceSurvey);
        List<PerformanceSurveyEvaluationGroupSurveyDto> GetEvaluationGroupSurveys(Guid idPerformanceSurveyEvaluationGroup);
        List<PerformanceSurveyEmployeeDto> GetSurveyEmployees(Guid idPerformanceSurvey);
        List<PerformanceSurveyAssignmentDto> GetSurveyAssignments(Guid idPerformanceSurvey);
        List<PerformanceSurveySubmissionDto> GetSurveySubmissions(Guid idPerformanceSurvey);

        bool SaveSurveyQuestion(PerformanceSurveyQuestionSurveyDto surveyQuestion);

        bool ReplaceSurveyQuestions(Guid idPerformanceSurvey, IEnumerable<PerformanceSurveyQuestionSurveyDto> surveyQuestions);
        /// <summary>
        /// Returns a nullable Guid, so the result can carry no id. The batch form below returns a
        /// Guid-to-Guid dictionary and takes the same suffix string.
        /// </summary>
        Guid? DuplicateQuestion(Guid sourceQuestionId, string duplicateNameSuffix);
        Dictionary<Guid, Guid> DuplicateQuestions(IEnumerable<Guid> sourceQuestionIds, string duplicateNameSuffix);
        bool DeleteQuestionWithChildren(Guid questionId);
        bool IsQuestionLockedByPublishedSurvey(Guid questionId);
        /// <summary>
        /// questionIds defaults to null, so it can be omitted. The HashSet result gives
        /// constant-time membership checks per id and collapses duplicate ids.
        /// </summary>
        HashSet<Guid> GetLockedQuestionIds(IEnumerable<Guid> questionIds = null);
        /// <summary>
        /// evaluationTypeId is nullable, so null can be passed for a question's evaluation type.
        /// </summary>
        bool UpdateQuestionEvaluationType(Guid questionId, Guid? evaluationTypeId);

        bool ReplaceSurveyEvaluationTypes(Guid idPerformanceSurvey, IEnumerable<PerformanceSurveyEvaluationTypeSurveyDto> surveyEvaluationTypes);

        bool ReplaceEvaluationGroupSurveys(Guid idPerformanceSurveyEvaluationGroup, IEnumerable<PerformanceSurveyEvaluationGroupSurveyDto> evaluationGroupSurveys);

        bool AssignEmployee(Guid idPerformanceSurvey, Guid idEmployees);
        /// <summary>
        /// Unlike AssignEmployee, this takes a whole set of employee ids for the survey.
        /// </summary>
        bool ReplaceSurveyEmployees(Guid idPerformanceSurvey, IEnumerable<Guid> idEmployees);
        /// <summary>
        /// The cycle type is a plain int. This method and PublishSurvey take identical arguments
        /// and both return the assignment list, so callers can inspect the resulting assignments
        /// directly.
        /// </summary>
        List<PerformanceSurveyAssignmentDto> ReplaceSurveyAssignments(Guid idPerformanceSurvey,
            int evaluationCycleType,
            IEnumerable<Guid> poolEmployeeIds);
        List<PerformanceSurveyAssignmentDto> PublishSurvey(Guid idPerformanceSurvey,
            int evaluationCycleType,
            IEnumerable<Guid> poolEmployeeIds);
        bool FinalizeSurvey(Guid idPerformanceSurvey);
        /// <summary>
        /// Takes a single as-of date and returns a dedicated result object rather than a bool.
        /// </summary>
        PerformanceSurveyAssignmentSyncResult SyncPerformanceSurveyAssignments(DateTime asOfDate);
        List<PerformanceSurveyAssignmentDto> GetAssignmentsWithPeriodEndOn(Guid idEmployeesEvaluator, DateTime periodEndDate);
        /// <summary>
        /// The submission and its three child collections travel together in one call.
        /// </summary>
        bool SaveSubmission(PerformanceSurveySubmissionDto submission,
            IEnumerable<PerformanceSurveyAnswerDto> answers,
            IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions,
            IEnumerable<PerformanceSurveyAnswerEvidenceDto> answerEvidences);
        /// <summary>
        /// The evaluator id and a filter object select the rows.
        /// </summary>
        List<MySurveyAssignmentRowViewModel> GetAssignmentsForEvaluator(Guid idEmployeesEvaluator, MySurveyAssignmentFilter filter);
        List<PerformanceSurveyConsultRowViewModel> GetAssignmentsForResultsConsult(PerformanceSurveyConsultFilter filter);
        /// <summary>
        /// Takes a read-only list of survey ids and returns score bounds in a dictionary keyed by
        /// Guid.
        /// </summary>
        Dictionary<Guid, PerformanceSurveySurveyScoreBounds> GetSurveyWeightedScoreBounds(IReadOnlyList<Guid> surveyIds);
        List<PerformanceSurveyEvaluationTypeColumnViewModel> GetEvaluationTypeColumnsForSubmissions(IEnumerable<Guid> submissionIds);
    /// <summary>
    /// Needs the evaluator id alongside the assignment id, unlike the view variant, which takes
    /// only the assignment.
    /// </summary>
    PerformanceSurveyResponseFormPackage GetResponseFormPackage(Guid idPerformanceSurveyAssignment, Guid idEmployeesEvaluator);
        /// <summary>Formulário apenas para consulta da submissão (tolerante a estados/regras do envio).</summary>
        PerformanceSurveyResponseFormPackage GetResponseFormPackageForView(Guid idPerformanceSurveyAssignment);
        /// <summary>
        /// Keyed by survey id rather than assignment id.
        /// </summary>
        PerformanceSurveyResponseFormPackage GetPreviewFormPackage(Guid idPerformanceSurvey);

        /// <summary>
        /// Takes the same submission, answers, options and evidences as SaveSubmission, plus the
        /// assignment and evaluator ids.
        /// </summary>
        bool SaveAssignmentDraft(Guid idPerformanceSurveyAssignment,
            Guid idEmployeesEvaluator,
            PerformanceSurveySubmissionDto submission,
            IEnumerable<PerformanceSurveyAnswerDto> answers,
            IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions,
            IEnumerable<PerformanceSurveyAnswerEvidenceDto> answerEvidences);

        /// <summary>
        /// Has the same arguments as SaveAssignmentDraft plus questionsForScoring, the response
        /// question models passed on the completion path.
        /// </summary>
        bool CompleteAssignment(Guid idPerformanceSurveyAssignment,
            Guid idEmployeesEvaluator,
            PerformanceSurveySubmissionDto submission,
            IEnumerable<PerformanceSurveyAnswerDto> answers,
            IEnumerable<PerformanceSurveyAnswerOptionDto> answerOptions,
            IEnumerable<PerformanceSurveyAnswerEvidenceDto> answerEvidences,
            IEnumerable<PerformanceSurveyResponseQuestionModel> questionsForScoring);

        /// <summary>Atualiza o score agregado por grupo (soma de intervalos com peso do grupo × max_score dos conjuntos).</summary>
        void RefreshEvaluationGroupScoresForGroups(IReadOnlyList<Guid> groupIds);

        /// <summary>
        /// Keyed by one survey id. It returns an int where most writes here return bool.
        /// </summary>
        int RecalculateSurveyScores(Guid idPerformanceSurvey);
        /// <summary>
        /// The group and survey result consults both take read-only id lists and return lists of
        /// result blocks.
        /// </summary>
        List<PerformanceSurveyGroupResultsBlockViewModel> GetEvaluationGroupResultsConsult(IReadOnlyList<Guid> groupIds);
        List<PerformanceSurveySurveyResultsBlockViewModel> GetSurveyResultsConsult(IReadOnlyList<Guid> surveyIds);
        /// <summary>Dados agregados para o dashboard de pesquisas de performance (todas as queries de contagem do dashboard).</summary>
        PerformanceSurveyDashboardViewModel GetPerformanceSurveyDashboardData(PerformanceSurveyDashboardFilter filter);

        /// <summary>Quantidade de submissões <c>submitted</c> cujo momento de envio está em <paramref name="periodStart"/>..<paramref name="periodEnd"/> (inclusive), para os colaboradores indicados.</summary>
        int CountSubmittedResponsesInPeriod(DateTime periodStart, DateTime periodEnd, IReadOnlyList<Guid> employeeIds);
    }
}
