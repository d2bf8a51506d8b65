/*
 * Declares the recruitment data-access contract. It covers vacancy details such as skills,
 * benefits, responsibilities, education, ad and killer questions, and the pipeline stages and
 * candidates. It also covers rankings, publications, per-client platform credentials and lookup
 * mappings, scorecard templates, interview sessions and scores, and the dashboard section. Replace
 * methods take the full new set for one vacancy or session, and write methods return bool.
 */
using System;
using System.Collections.Generic;
using track.domain.Entities;
using track.application.Models;
using track.application.Models.Recruitment;
using track.application.ViewModels;
using track.domain.Enums;

namespace track.application.Interfaces
{
    public interface IRecruitmentRepository
    {
        List<RecruitmentVacancySkillDto> GetVacancySkills(Guid idRecruitmentVacancy);

        List<RecruitmentVacancyBenefitDto> GetVacancyBenefits(Guid idRecruitmentVacancy);

        List<RecruitmentVacancyResponsibilityDto> GetVacancyResponsibilities(Guid idRecruitmentVacancy);

        List<RecruitmentVacancyEducationDto> GetVacancyEducation(Guid idRecruitmentVacancy);

        /// <summary>
        /// Skills are passed as full DTOs, whereas benefits, responsibilities and education are
        /// replaced from plain Guid lists.
        /// </summary>
        bool ReplaceVacancySkills(Guid idRecruitmentVacancy, IEnumerable<RecruitmentVacancySkillDto> skills);

        bool ReplaceVacancyBenefits(Guid idRecruitmentVacancy, IEnumerable<Guid> idBenefits);

        bool ReplaceVacancyResponsibilities(Guid idRecruitmentVacancy, IEnumerable<Guid> idResponsibilities);

        bool ReplaceVacancyEducation(Guid idRecruitmentVacancy, IEnumerable<Guid> idAcademicDegrees);

        RecruitmentVacancyAdDto GetVacancyAd(Guid idRecruitmentVacancy);

        bool SaveVacancyAd(RecruitmentVacancyAdDto ad);

        List<RecruitmentKillerQuestionDto> GetKillerQuestions(Guid idRecruitmentVacancy);

        bool ReplaceKillerQuestions(Guid idRecruitmentVacancy, IEnumerable<RecruitmentKillerQuestionDto> questions);

        /// <summary>
        /// Needs both the candidate and the vacancy id. The save counterpart below takes only the
        /// candidate id with the rows.
        /// </summary>
        List<CandidateKillerQuestionAnswerViewModel> GetCandidateKillerQuestionAnswers(Guid idRecruitmentCandidate, Guid idRecruitmentVacancy);

        bool SaveCandidateKillerQuestionAnswers(Guid idRecruitmentCandidate, IEnumerable<CandidateKillerQuestionAnswerViewModel> rows);

        /// <summary>
        /// activeOnly defaults to false when omitted.
        /// </summary>
        List<RecruitmentPipelineStageDto> GetPipelineStages(bool activeOnly = false);

        /// <summary>
        /// Returns a single stage and takes no arguments.
        /// </summary>
        RecruitmentPipelineStageDto GetDefaultPipelineStage();

        /// <summary>Quantidade de candidatos com esta etapa no pipeline (para bloquear exclusão operacional).</summary>
        int CountCandidatesInStage(Guid idRecruitmentPipelineStage);

        bool SavePipelineStage(RecruitmentPipelineStageDto stage);

        bool DeletePipelineStage(Guid idRecruitmentPipelineStage);

        List<RecruitmentCandidateDto> GetCandidatesByVacancy(Guid idRecruitmentVacancy);

        List<RecruitmentCandidateDocumentDto> GetCandidateDocuments(Guid idRecruitmentCandidate);

        List<RecruitmentCandidateRankingDto> GetLatestRankingsByVacancy(Guid idRecruitmentVacancy);

        bool SaveCandidateRanking(RecruitmentCandidateRankingDto ranking);

        List<RecruitmentVacancyPublicationDto> GetPublications(Guid idRecruitmentVacancy);

        /// <summary>
        /// Credentials are keyed by a client id string. The single lookup below adds a platform
        /// code string.
        /// </summary>
        List<RecruitmentPlatformCredentialDto> GetPlatformCredentials(string clientId);

        RecruitmentPlatformCredentialDto GetPlatformCredential(string clientId, string platformCode);

        bool SavePlatformCredential(RecruitmentPlatformCredentialDto credential);

        /// <summary>
        /// Lookup values are read per platform code and lookup kind. A single value can also be
        /// fetched by its Guid.
        /// </summary>
        List<RecruitmentPlatformLookupValueDto> GetPlatformLookupValues(string platformCode, RecruitmentPlatformLookupKind lookupKind);

        RecruitmentPlatformLookupValueDto GetPlatformLookupValue(Guid idRecruitmentPlatformLookupValue);

        /// <summary>
        /// lookupKind is nullable and defaults to null, so it can be omitted.
        /// </summary>
        List<RecruitmentPlatformLookupMappingDto> GetPlatformLookupMappings(string clientId, string platformCode, RecruitmentPlatformLookupKind? lookupKind = null);

        /// <summary>
        /// A mapping is identified by client, platform, lookup kind and internal source type. The
        /// source is carried as both a nullable Guid and a string key.
        /// </summary>
        RecruitmentPlatformLookupMappingDto FindPlatformLookupMapping(
            string clientId,
            string platformCode,
            RecruitmentPlatformLookupKind lookupKind,
            RecruitmentInternalSourceType internalSourceType,
            Guid? internalSourceId,
            string internalSourceKey);

        bool SavePlatformLookupMapping(RecruitmentPlatformLookupMappingDto mapping);

        bool DeletePlatformLookupMapping(Guid idRecruitmentPlatformLookupMapping);

        /// <summary>
        /// Named as an upsert, unlike the Save methods, and returns bool like them.
        /// </summary>
        bool UpsertPlatformLookupValue(RecruitmentPlatformLookupValueDto lookupValue);

        List<RecruitmentVacancyDto> GetOpenVacancies();

        RecruitmentVacancyProfileModel BuildVacancyProfile(Guid idRecruitmentVacancy);

        /// <summary>
        /// The vacancy id is nullable, so candidates can be requested without naming a vacancy.
        /// </summary>
        List<PipelineCandidateViewModel> GetPipelineCandidates(Guid? idRecruitmentVacancy);

        /// <summary>
        /// The stage id is nullable, so null can be passed as the candidate's stage.
        /// </summary>
        bool UpdateCandidatePipelineStage(Guid idRecruitmentCandidate, Guid? idRecruitmentPipelineStage);

        /// <summary>
        /// A template's criteria are fetched separately by template id.
        /// </summary>
        List<RecruitmentScorecardTemplateDto> GetScorecardTemplates();

        List<RecruitmentScorecardCriterionDto> GetScorecardCriteria(Guid idRecruitmentScorecardTemplate);

        /// <summary>Média da <c>weighted_score</c> em entrevistas <c>completed</c> que usam o template (opcionalmente exclui uma sessão).</summary>
        decimal? GetScorecardTemplateAverageWeightedScore(Guid idRecruitmentScorecardTemplate, Guid? excludeInterviewSessionId = null);

        /// <summary>
        /// GetScorecardTemplates above takes no flag, while this returns the active subset by name.
        /// </summary>
        List<RecruitmentScorecardTemplateDto> GetActiveScorecardTemplates();

        List<InterviewSessionViewModel> GetInterviewSessions(Guid idRecruitmentCandidate);

        /// <summary>
        /// Also takes a nullable vacancy id.
        /// </summary>
        List<VacancyInterviewSessionViewModel> GetInterviewSessionsByVacancy(Guid? idRecruitmentVacancy);

        RecruitmentInterviewSessionDto GetInterviewSession(Guid idRecruitmentInterviewSession);

        bool SaveInterviewSession(RecruitmentInterviewSessionDto session);

        /// <summary>
        /// Takes only the session id and returns bool.
        /// </summary>
        bool CancelInterviewSession(Guid idRecruitmentInterviewSession);

        List<RecruitmentInterviewScoreDto> GetInterviewScoresForSession(Guid idRecruitmentInterviewSession);

        /// <summary>
        /// The draft and CompleteInterviewSession take identical arguments: the session id, notes
        /// and the score set.
        /// </summary>
        bool SaveInterviewEvaluationDraft(Guid idRecruitmentInterviewSession, string sessionNotes, IEnumerable<RecruitmentInterviewScoreDto> scores);

        bool CompleteInterviewSession(Guid idRecruitmentInterviewSession, string sessionNotes, IEnumerable<RecruitmentInterviewScoreDto> scores);

        /// <summary>
        /// Takes scores without session notes, unlike the draft and completion calls.
        /// </summary>
        bool ReplaceInterviewScores(Guid idRecruitmentInterviewSession, IEnumerable<RecruitmentInterviewScoreDto> scores);

        CandidateInterviewSummaryViewModel GetCandidateInterviewSummary(Guid idRecruitmentCandidate);

        /// <summary>
        /// Keyed by candidate, whereas GetInterviewScoresForSession is keyed by one session.
        /// </summary>
        List<RecruitmentInterviewScoreDto> GetInterviewScores(Guid idRecruitmentCandidate);

        /// <summary>
        /// Uses the same filter type as the onboarding and offboarding dashboard sections.
        /// </summary>
        RecruitmentDashboardSectionViewModel GetRecruitmentDashboardData(RecruitmentOnboardingDashboardFilter filter);
    }
}
