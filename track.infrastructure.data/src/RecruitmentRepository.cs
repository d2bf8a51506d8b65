/*
 * Stores and reads recruitment data through one shared generic repository: vacancies with their
 * skill, benefit, responsibility and education rows, job ads, killer questions and answers,
 * pipeline stages, candidates, rankings, platform credentials and lookup mappings, interview
 * sessions and scores, and dashboard figures. Most reads load rows by one column or load a whole
 * table, then filter in memory, and many of them skip rows whose DeletedAt is set. Child lists are
 * written by deleting every row for the vacancy and inserting the new set. Single records are
 * upserted by a natural key, keeping the stored id and CreatedAt. Saving or deleting a pipeline
 * stage first shifts the sort order of the other stages. Interview sessions go from scheduled
 * through draft scores to completed, and the completed ones feed weighted scores, summaries and
 * averages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Interfaces;
using track.application.Logic;
using track.application.Models;
using track.application.Models.Recruitment;
using track.application.ViewModels;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.infrastructure.data.Repositories
{
    public class RecruitmentRepository : IRecruitmentRepository
    {
        /// <summary>
        /// Every read and write in this class goes through this repository. GetByColumn and GetAll
        /// results are filtered and ordered here with LINQ to Objects.
        /// </summary>
        private readonly GenericRepository _repository;

        public RecruitmentRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// An empty vacancy id returns an empty list without querying. The same guard is used by
        /// the three child-list readers below. Rows are returned as the store gives them, with no
        /// DeletedAt filter.
        /// </summary>
        public List<RecruitmentVacancySkillDto> GetVacancySkills(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentVacancySkillDto>();
            return _repository.GetByColumn<RecruitmentVacancySkillDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
        }

        public List<RecruitmentVacancyBenefitDto> GetVacancyBenefits(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentVacancyBenefitDto>();
            return _repository.GetByColumn<RecruitmentVacancyBenefitDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
        }

        public List<RecruitmentVacancyResponsibilityDto> GetVacancyResponsibilities(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentVacancyResponsibilityDto>();
            return _repository.GetByColumn<RecruitmentVacancyResponsibilityDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
        }

        public List<RecruitmentVacancyEducationDto> GetVacancyEducation(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentVacancyEducationDto>();
            return _repository.GetByColumn<RecruitmentVacancyEducationDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
        }

        /// <summary>
        /// Replaces the whole skill list of a vacancy. Every existing row is deleted first, so null
        /// or empty input leaves the vacancy with no skills. Rows with an empty IdSkill are
        /// dropped. Each kept row gets a new id, the vacancy id and the current time. The caller's
        /// objects are changed in place. The method returns false at the first insert that fails,
        /// and rows inserted before it stay in place.
        /// </summary>
        public bool ReplaceVacancySkills(Guid idRecruitmentVacancy, IEnumerable<RecruitmentVacancySkillDto> skills)
        {
            if (idRecruitmentVacancy == Guid.Empty) return false;
            _repository.DeleteByColumn<RecruitmentVacancySkillDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
            foreach (var row in skills ?? Enumerable.Empty<RecruitmentVacancySkillDto>())
            {
                if (row.IdSkill == Guid.Empty) continue;
                row.IdRecruitmentVacancy = idRecruitmentVacancy;
                row.IdRecruitmentVacancySkill = Guid.NewGuid();
                row.CreatedAt = DateTime.Now;
                if (!_repository.Insert(row))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Benefits, responsibilities and education go through the same delete-then-insert helper.
        /// The factory turns each distinct, non-empty id into a new junction row with a fresh id
        /// and timestamp. For example, ids {A, A, empty, B} give two rows, A and B.
        /// </summary>
        public bool ReplaceVacancyBenefits(Guid idRecruitmentVacancy, IEnumerable<Guid> idBenefits)
        {
            return ReplaceVacancyJunction<RecruitmentVacancyBenefitDto>(
                idRecruitmentVacancy,
                idBenefits,
                id => new RecruitmentVacancyBenefitDto
                {
                    IdRecruitmentVacancyBenefit = Guid.NewGuid(),
                    IdRecruitmentVacancy = idRecruitmentVacancy,
                    IdBenefit = id,
                    CreatedAt = DateTime.Now
                });
        }

        public bool ReplaceVacancyResponsibilities(Guid idRecruitmentVacancy, IEnumerable<Guid> idResponsibilities)
        {
            return ReplaceVacancyJunction<RecruitmentVacancyResponsibilityDto>(
                idRecruitmentVacancy,
                idResponsibilities,
                id => new RecruitmentVacancyResponsibilityDto
                {
                    IdRecruitmentVacancyResponsibility = Guid.NewGuid(),
                    IdRecruitmentVacancy = idRecruitmentVacancy,
                    IdResponsibility = id,
                    CreatedAt = DateTime.Now
                });
        }

        public bool ReplaceVacancyEducation(Guid idRecruitmentVacancy, IEnumerable<Guid> idAcademicDegrees)
        {
            return ReplaceVacancyJunction<RecruitmentVacancyEducationDto>(
                idRecruitmentVacancy,
                idAcademicDegrees,
                id => new RecruitmentVacancyEducationDto
                {
                    IdRecruitmentVacancyEducation = Guid.NewGuid(),
                    IdRecruitmentVacancy = idRecruitmentVacancy,
                    IdAcademicDegree = id,
                    CreatedAt = DateTime.Now
                });
        }

        /// <summary>
        /// A vacancy may have several ad rows. The newest by GeneratedAt is returned, or null when
        /// there are none or the id is empty.
        /// </summary>
        public RecruitmentVacancyAdDto GetVacancyAd(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return null;
            return _repository.GetByColumn<RecruitmentVacancyAdDto>(idRecruitmentVacancy, "IdRecruitmentVacancy",
                CrudOrderBy.Desc("GeneratedAt")).FirstOrDefault();
        }

        /// <summary>
        /// Keeps one ad per vacancy. When a newest ad exists, the incoming ad takes over its id and
        /// CreatedAt and is written as an update. Otherwise it is inserted, keeping a
        /// caller-supplied id or creating one. UpdatedAt is stamped in both cases.
        /// </summary>
        public bool SaveVacancyAd(RecruitmentVacancyAdDto ad)
        {
            if (ad.IdRecruitmentVacancy == Guid.Empty) return false;
            var existing = GetVacancyAd(ad.IdRecruitmentVacancy);
            ad.UpdatedAt = DateTime.Now;
            if (existing == null)
            {
                ad.IdRecruitmentVacancyAd = ad.IdRecruitmentVacancyAd == Guid.Empty ? Guid.NewGuid() : ad.IdRecruitmentVacancyAd;
                ad.CreatedAt = DateTime.Now;
                return _repository.Insert(ad);
            }

            ad.IdRecruitmentVacancyAd = existing.IdRecruitmentVacancyAd;
            ad.CreatedAt = existing.CreatedAt;
            return _repository.Update(ad);
        }

        /// <summary>
        /// Questions come back in ascending SortOrder, which is the numbering that
        /// ReplaceKillerQuestions writes.
        /// </summary>
        public List<RecruitmentKillerQuestionDto> GetKillerQuestions(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentKillerQuestionDto>();
            return _repository.GetByColumn<RecruitmentKillerQuestionDto>(
                idRecruitmentVacancy,
                "IdRecruitmentVacancy",
                CrudOrderBy.Ascending("SortOrder"));
        }

        /// <summary>
        /// Deletes all questions of the vacancy, then inserts the non-blank ones renumbered from 1.
        /// The renumbering follows their given SortOrder, and ties are broken by question text
        /// ignoring case. For example, inputs with SortOrder 5 "x", 2 "b" and 2 "A" are saved as
        /// "A" = 1, "b" = 2 and "x" = 3. Each question gets a new id, so answers keyed to earlier
        /// question ids no longer match.
        /// </summary>
        public bool ReplaceKillerQuestions(Guid idRecruitmentVacancy, IEnumerable<RecruitmentKillerQuestionDto> questions)
        {
            if (idRecruitmentVacancy == Guid.Empty) return false;
            _repository.DeleteByColumn<RecruitmentKillerQuestionDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
            var sortOrder = 1;
            foreach (var question in (questions ?? Enumerable.Empty<RecruitmentKillerQuestionDto>())
                         .Where(question => !string.IsNullOrWhiteSpace(question.QuestionText))
                         .OrderBy(question => question.SortOrder)
                         .ThenBy(question => question.QuestionText, StringComparer.OrdinalIgnoreCase))
            {
                question.IdRecruitmentKillerQuestion = Guid.NewGuid();
                question.IdRecruitmentVacancy = idRecruitmentVacancy;
                question.SortOrder = sortOrder++;
                question.CreatedAt = DateTime.Now;
                if (!_repository.Insert(question)) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns one row for each live question of the vacancy, whether or not the candidate
        /// answered it. Each row is joined to the candidate's live answer for that question. When
        /// there is none, the answer text is empty and IsMatch and the answer id are null.
        /// </summary>
        public List<CandidateKillerQuestionAnswerViewModel> GetCandidateKillerQuestionAnswers(Guid idRecruitmentCandidate, Guid idRecruitmentVacancy)
        {
            if (idRecruitmentCandidate == Guid.Empty || idRecruitmentVacancy == Guid.Empty)
                return new List<CandidateKillerQuestionAnswerViewModel>();

            var questions = GetKillerQuestions(idRecruitmentVacancy).Where(question => !question.DeletedAt.HasValue).ToList();
            var answers = _repository.GetByColumn<RecruitmentKillerQuestionAnswerDto>(idRecruitmentCandidate, "IdRecruitmentCandidate")
                .Where(answer => !answer.DeletedAt.HasValue)
                .ToList();
            // A candidate may have several live answers for one question. The one with the latest
            // UpdatedAt, or CreatedAt when it was never updated, wins.
            var answersByQuestion = answers
                .GroupBy(answer => answer.IdRecruitmentKillerQuestion)
                .ToDictionary(group => group.Key, group => group.OrderByDescending(answer => answer.UpdatedAt ?? answer.CreatedAt).First());

            return questions
                .Select(question =>
                {
                    answersByQuestion.TryGetValue(question.IdRecruitmentKillerQuestion, out var answer);
                    return new CandidateKillerQuestionAnswerViewModel
                    {
                        IdRecruitmentKillerQuestion = question.IdRecruitmentKillerQuestion,
                        IdRecruitmentKillerQuestionAnswer = answer != null ? (Guid?)answer.IdRecruitmentKillerQuestionAnswer : null,
                        QuestionText = question.QuestionText ?? string.Empty,
                        ExpectedAnswer = question.ExpectedAnswer,
                        AnswerText = answer?.AnswerText ?? string.Empty,
                        IsMatch = answer?.IsMatch,
                        SortOrder = question.SortOrder
                    };
                })
                .OrderBy(row => row.SortOrder)
                .ToList();
        }

        /// <summary>
        /// Saves the candidate's answer rows one by one and writes the saved id and match result
        /// back into each row object. Rows with an empty question id are skipped. The method
        /// returns false at the first failed write, and earlier rows stay saved.
        /// </summary>
        public bool SaveCandidateKillerQuestionAnswers(Guid idRecruitmentCandidate, IEnumerable<CandidateKillerQuestionAnswerViewModel> rows)
        {
            if (idRecruitmentCandidate == Guid.Empty) return false;

            foreach (var row in rows ?? Enumerable.Empty<CandidateKillerQuestionAnswerViewModel>())
            {
                if (row.IdRecruitmentKillerQuestion == Guid.Empty) continue;

                // The match result is computed before the blank check, so a cleared answer also
                // stores the matcher's result for an empty text.
                var isMatch = RecruitmentKillerQuestionAnswerMatcher.ComputeIsMatch(row.ExpectedAnswer, row.AnswerText);

                // A blank answer is never inserted. It only clears the text of an existing live
                // answer. A blank answer with no known id is ignored.
                if (string.IsNullOrWhiteSpace(row.AnswerText))
                {
                    if (row.IdRecruitmentKillerQuestionAnswer is Guid emptyAnswerId && emptyAnswerId != Guid.Empty)
                    {
                        var existing = _repository.Get<RecruitmentKillerQuestionAnswerDto>(emptyAnswerId);
                        if (existing != null && !existing.DeletedAt.HasValue)
                        {
                            existing.AnswerText = string.Empty;
                            existing.IsMatch = isMatch;
                            existing.UpdatedAt = DateTime.Now;
                            if (!_repository.Update(existing)) return false;
                            row.IsMatch = isMatch;
                        }
                    }
                    continue;
                }

                var answerText = row.AnswerText.Trim();
                // When the given answer id points to a missing or soft-deleted row, control falls
                // through to the insert below, and a new answer with a new id is created.
                if (row.IdRecruitmentKillerQuestionAnswer is Guid existingAnswerId && existingAnswerId != Guid.Empty)
                {
                    var existing = _repository.Get<RecruitmentKillerQuestionAnswerDto>(existingAnswerId);
                    if (existing != null && !existing.DeletedAt.HasValue)
                    {
                        existing.AnswerText = answerText;
                        existing.IsMatch = isMatch;
                        existing.UpdatedAt = DateTime.Now;
                        if (!_repository.Update(existing)) return false;
                        row.IsMatch = isMatch;
                        continue;
                    }
                }

                var dto = new RecruitmentKillerQuestionAnswerDto
                {
                    IdRecruitmentKillerQuestionAnswer = Guid.NewGuid(),
                    IdRecruitmentKillerQuestion = row.IdRecruitmentKillerQuestion,
                    IdRecruitmentCandidate = idRecruitmentCandidate,
                    AnswerText = answerText,
                    IsMatch = isMatch,
                    CreatedAt = DateTime.Now
                };
                if (!_repository.Insert(dto)) return false;
                // The new id is written back into the row, so a second save of the same rows
                // updates this answer instead of inserting another.
                row.IdRecruitmentKillerQuestionAnswer = dto.IdRecruitmentKillerQuestionAnswer;
                row.IsMatch = isMatch;
            }

            return true;
        }

        /// <summary>
        /// Rows come back from the store in ascending SortOrder, and soft-deleted stages are always
        /// dropped. With activeOnly set, stages whose IsActive is false are also dropped.
        /// </summary>
        public List<RecruitmentPipelineStageDto> GetPipelineStages(bool activeOnly = false)
        {
            var stages = _repository.GetAll<RecruitmentPipelineStageDto>(CrudOrderBy.Ascending("SortOrder"))
                .Where(stage => !stage.DeletedAt.HasValue)
                .ToList();

            if (activeOnly)
                stages = stages.Where(stage => stage.IsActive).ToList();

            return stages;
        }

        /// <summary>
        /// Looks only at active stages. It returns the first one flagged IsDefault, otherwise the
        /// one with the lowest SortOrder, or null when there are no active stages.
        /// </summary>
        public RecruitmentPipelineStageDto GetDefaultPipelineStage()
        {
            var stages = GetPipelineStages(activeOnly: true);
            return stages.FirstOrDefault(stage => stage.IsDefault) ?? stages.OrderBy(stage => stage.SortOrder).FirstOrDefault();
        }

        /// <summary>
        /// Counts only candidates that are not soft-deleted. DeletePipelineStage uses this count to
        /// refuse deleting a stage that still holds candidates.
        /// </summary>
        public int CountCandidatesInStage(Guid idRecruitmentPipelineStage)
        {
            if (idRecruitmentPipelineStage == Guid.Empty) return 0;
            return _repository
                .GetByColumn<RecruitmentCandidateDto>(idRecruitmentPipelineStage, "IdRecruitmentPipelineStage")
                .Count(candidate => !candidate.DeletedAt.HasValue);
        }

        /// <summary>
        /// Inserts or updates a stage and keeps the other stages' sort order consistent. An empty
        /// id means insert. The requested order is resolved against the number of live stages, and
        /// the shift updates for the other stages are written before the stage itself. If the stage
        /// is the default, the other defaults are cleared before the final insert or update.
        /// </summary>
        public bool SavePipelineStage(RecruitmentPipelineStageDto stage)
        {
            if (stage == null) return false;

            var stages = GetPipelineStages(activeOnly: false)
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();
            var isNew = stage.IdRecruitmentPipelineStage == Guid.Empty;
            var updatedAt = DateTime.Now;

            if (isNew)
            {
                stage.IdRecruitmentPipelineStage = Guid.NewGuid();
                // A CreatedAt supplied by the caller is kept on insert. Only a missing value is
                // replaced with the shared timestamp.
                stage.CreatedAt = stage.CreatedAt ?? updatedAt;
                var insertOrder = SortOrderShiftCalculator.ResolveInsertOrder(stage.SortOrder, stages.Count);
                ApplyPipelineStageSortOrderUpdates(
                    stages,
                    SortOrderShiftCalculator.GetShiftUpdatesForInsert(
                        stages,
                        row => row.IdRecruitmentPipelineStage,
                        row => row.SortOrder,
                        insertOrder),
                    updatedAt);
                stage.SortOrder = insertOrder;
                stage.UpdatedAt = updatedAt;
            }
            else
            {
                // Updating a stage that is not among the live stages, for example one that is
                // soft-deleted or unknown, returns false without any writes.
                var existingStage = stages.FirstOrDefault(row => row.IdRecruitmentPipelineStage == stage.IdRecruitmentPipelineStage);
                if (existingStage == null) return false;

                // The move is computed from the stored order, not the incoming one. The calculator
                // needs the old position to know which neighbours to shift.
                var previousOrder = existingStage.SortOrder;
                var newOrder = SortOrderShiftCalculator.ResolveMoveOrder(stage.SortOrder, stages.Count);
                ApplyPipelineStageSortOrderUpdates(
                    stages,
                    SortOrderShiftCalculator.GetShiftUpdatesForMove(
                        stages,
                        row => row.IdRecruitmentPipelineStage,
                        row => row.SortOrder,
                        stage.IdRecruitmentPipelineStage,
                        previousOrder,
                        newOrder),
                    updatedAt);
                stage.SortOrder = newOrder;
                stage.UpdatedAt = updatedAt;
            }

            // This runs after the sort-order shifts on the same in-memory stage objects, so a row
            // written here already carries its new SortOrder.
            if (!ClearOtherDefaultPipelineStages(stage, stages, updatedAt))
                return false;

            return isNew ? _repository.Insert(stage) : _repository.Update(stage);
        }

        /// <summary>
        /// Refuses empty ids, stages that still hold live candidates, and stages that are missing
        /// or soft-deleted. The live stage list is loaded before the delete so that the removed
        /// stage's order is known. The remaining stages are then shifted to close the gap.
        /// </summary>
        public bool DeletePipelineStage(Guid idRecruitmentPipelineStage)
        {
            if (idRecruitmentPipelineStage == Guid.Empty) return false;
            if (CountCandidatesInStage(idRecruitmentPipelineStage) > 0) return false;

            var stage = _repository.Get<RecruitmentPipelineStageDto>(idRecruitmentPipelineStage);
            if (stage == null || stage.DeletedAt.HasValue) return false;

            var stages = GetPipelineStages(activeOnly: false)
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();
            var deletedOrder = stage.SortOrder;
            var updatedAt = DateTime.Now;

            if (!_repository.Delete<RecruitmentPipelineStageDto>(idRecruitmentPipelineStage))
                return false;

            var remainingStages = stages
                .Where(row => row.IdRecruitmentPipelineStage != idRecruitmentPipelineStage)
                .ToList();
            ApplyPipelineStageSortOrderUpdates(
                remainingStages,
                SortOrderShiftCalculator.GetShiftUpdatesForDelete(
                    remainingStages,
                    row => row.IdRecruitmentPipelineStage,
                    row => row.SortOrder,
                    deletedOrder),
                updatedAt);
            return true;
        }

        /// <summary>
        /// Only acts when the saved stage is flagged IsDefault. Every other stage in the loaded
        /// list that is also default is set to false and written. The method stops with false at
        /// the first failed write.
        /// </summary>
        private bool ClearOtherDefaultPipelineStages(
            RecruitmentPipelineStageDto stage,
            IReadOnlyList<RecruitmentPipelineStageDto> stages,
            DateTime updatedAt)
        {
            if (!stage.IsDefault) return true;

            // The ToList copies the matching rows before the loop changes IsDefault on them.
            foreach (var row in stages.Where(row => row.IdRecruitmentPipelineStage != stage.IdRecruitmentPipelineStage && row.IsDefault).ToList())
            {
                row.IsDefault = false;
                row.UpdatedAt = updatedAt;
                if (!_repository.Update(row)) return false;
            }

            return true;
        }

        /// <summary>
        /// Applies (stage id, new order) pairs from the calculator. Ids not found in the list and
        /// rows already at the target order are skipped, so only changed rows are written. The
        /// in-memory objects are changed too, so later steps see the new order. The result of each
        /// Update call is not checked.
        /// </summary>
        private void ApplyPipelineStageSortOrderUpdates(
            IReadOnlyList<RecruitmentPipelineStageDto> stages,
            IEnumerable<(Guid stageId, int sortOrder)> updates,
            DateTime updatedAt)
        {
            foreach (var (stageId, sortOrder) in updates)
            {
                var stageToMove = stages.FirstOrDefault(stage => stage.IdRecruitmentPipelineStage == stageId);
                if (stageToMove == null || stageToMove.SortOrder == sortOrder)
                    continue;

                stageToMove.SortOrder = sortOrder;
                stageToMove.UpdatedAt = updatedAt;
                _repository.Update(stageToMove);
            }
        }

        public List<RecruitmentCandidateDto> GetCandidatesByVacancy(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentCandidateDto>();
            return _repository.GetByColumn<RecruitmentCandidateDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
        }

        public List<RecruitmentCandidateDocumentDto> GetCandidateDocuments(Guid idRecruitmentCandidate)
        {
            if (idRecruitmentCandidate == Guid.Empty) return new List<RecruitmentCandidateDocumentDto>();
            return _repository.GetByColumn<RecruitmentCandidateDocumentDto>(idRecruitmentCandidate, "IdRecruitmentCandidate");
        }

        /// <summary>
        /// The store returns rows newest first by RankedAt. GroupBy keeps that order inside each
        /// group, so First is each candidate's latest ranking. The latest rankings are then ordered
        /// by Rank.
        /// </summary>
        public List<RecruitmentCandidateRankingDto> GetLatestRankingsByVacancy(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentCandidateRankingDto>();

            return _repository
                .GetByColumn<RecruitmentCandidateRankingDto>(
                    idRecruitmentVacancy,
                    "IdRecruitmentVacancy",
                    CrudOrderBy.Desc("RankedAt"))
                .GroupBy(r => r.IdRecruitmentCandidate)
                .Select(g => g.First())
                .OrderBy(r => r.Rank)
                .ToList();
        }

        /// <summary>
        /// Always inserts, so each call adds a new ranking row, and older ones are only hidden by
        /// GetLatestRankingsByVacancy. CreatedAt is always overwritten. A RankedAt set by the
        /// caller is kept.
        /// </summary>
        public bool SaveCandidateRanking(RecruitmentCandidateRankingDto ranking)
        {
            ranking.IdRecruitmentCandidateRanking = ranking.IdRecruitmentCandidateRanking == Guid.Empty
                ? Guid.NewGuid()
                : ranking.IdRecruitmentCandidateRanking;
            ranking.CreatedAt = DateTime.Now;
            ranking.RankedAt = ranking.RankedAt ?? DateTime.Now;
            return _repository.Insert(ranking);
        }

        public List<RecruitmentVacancyPublicationDto> GetPublications(Guid idRecruitmentVacancy)
        {
            if (idRecruitmentVacancy == Guid.Empty) return new List<RecruitmentVacancyPublicationDto>();
            return _repository.GetByColumn<RecruitmentVacancyPublicationDto>(idRecruitmentVacancy, "IdRecruitmentVacancy");
        }

        /// <summary>
        /// The client id is trimmed before the column lookup. A blank client id returns an empty
        /// list.
        /// </summary>
        public List<RecruitmentPlatformCredentialDto> GetPlatformCredentials(string clientId)
        {
            if (string.IsNullOrWhiteSpace(clientId)) return new List<RecruitmentPlatformCredentialDto>();
            return _repository.GetByColumn<RecruitmentPlatformCredentialDto>(clientId.Trim(), "ClientId");
        }

        /// <summary>
        /// Matches the platform code ignoring case among the client's credentials and returns the
        /// first match, or null.
        /// </summary>
        public RecruitmentPlatformCredentialDto GetPlatformCredential(string clientId, string platformCode)
        {
            if (string.IsNullOrWhiteSpace(clientId) || string.IsNullOrWhiteSpace(platformCode)) return null;
            return GetPlatformCredentials(clientId)
                .FirstOrDefault(c => string.Equals(c.PlatformCode, platformCode, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Upserts one credential per client and platform code. On update, the stored id and
        /// CreatedAt are kept. A blank SecretProtected in the input keeps the stored value, so an
        /// edit that leaves it empty does not erase it.
        /// </summary>
        public bool SavePlatformCredential(RecruitmentPlatformCredentialDto credential)
        {
            if (string.IsNullOrWhiteSpace(credential.ClientId) || string.IsNullOrWhiteSpace(credential.PlatformCode))
                return false;

            var existing = GetPlatformCredential(credential.ClientId, credential.PlatformCode);
            credential.UpdatedAt = DateTime.Now;
            if (existing == null)
            {
                credential.IdRecruitmentPlatformCredential = credential.IdRecruitmentPlatformCredential == Guid.Empty
                    ? Guid.NewGuid()
                    : credential.IdRecruitmentPlatformCredential;
                credential.CreatedAt = DateTime.Now;
                return _repository.Insert(credential);
            }

            credential.IdRecruitmentPlatformCredential = existing.IdRecruitmentPlatformCredential;
            credential.CreatedAt = existing.CreatedAt;
            if (string.IsNullOrWhiteSpace(credential.SecretProtected))
                credential.SecretProtected = existing.SecretProtected;

            return _repository.Update(credential);
        }

        /// <summary>
        /// Loads the whole lookup-value table in SortOrder and filters in memory. A row is kept
        /// only if it is live, active, has the given kind, and has a platform code equal to the
        /// trimmed code ignoring case.
        /// </summary>
        public List<RecruitmentPlatformLookupValueDto> GetPlatformLookupValues(string platformCode, RecruitmentPlatformLookupKind lookupKind)
        {
            if (string.IsNullOrWhiteSpace(platformCode)) return new List<RecruitmentPlatformLookupValueDto>();

            return _repository
                .GetAll<RecruitmentPlatformLookupValueDto>(CrudOrderBy.Ascending("SortOrder"))
                .Where(v => !v.DeletedAt.HasValue && v.IsActive
                            && string.Equals(v.PlatformCode, platformCode.Trim(), StringComparison.OrdinalIgnoreCase)
                            && v.LookupKind == lookupKind)
                .ToList();
        }

        public RecruitmentPlatformLookupValueDto GetPlatformLookupValue(Guid idRecruitmentPlatformLookupValue)
        {
            if (idRecruitmentPlatformLookupValue == Guid.Empty) return null;
            return _repository.Get<RecruitmentPlatformLookupValueDto>(idRecruitmentPlatformLookupValue);
        }

        /// <summary>
        /// Returns the client's live mappings for the platform, with the platform code compared
        /// trimmed and ignoring case. The kind filter applies only when lookupKind is given.
        /// </summary>
        public List<RecruitmentPlatformLookupMappingDto> GetPlatformLookupMappings(
            string clientId,
            string platformCode,
            RecruitmentPlatformLookupKind? lookupKind = null)
        {
            if (string.IsNullOrWhiteSpace(clientId) || string.IsNullOrWhiteSpace(platformCode))
                return new List<RecruitmentPlatformLookupMappingDto>();

            var mappings = _repository
                .GetByColumn<RecruitmentPlatformLookupMappingDto>(clientId.Trim(), "ClientId")
                .Where(m => !m.DeletedAt.HasValue
                            && string.Equals(m.PlatformCode, platformCode.Trim(), StringComparison.OrdinalIgnoreCase));

            if (lookupKind.HasValue)
                mappings = mappings.Where(m => m.LookupKind == lookupKind.Value);

            return mappings.ToList();
        }

        /// <summary>
        /// Finds a mapping by its natural key. The source id must match exactly, so null only
        /// matches null. The source key compares ignoring case, with null treated as empty, so a
        /// null key and "" match each other.
        /// </summary>
        public RecruitmentPlatformLookupMappingDto FindPlatformLookupMapping(
            string clientId,
            string platformCode,
            RecruitmentPlatformLookupKind lookupKind,
            RecruitmentInternalSourceType internalSourceType,
            Guid? internalSourceId,
            string internalSourceKey)
        {
            return GetPlatformLookupMappings(clientId, platformCode, lookupKind)
                .FirstOrDefault(m => m.InternalSourceType == internalSourceType
                                     && m.InternalSourceId == internalSourceId
                                     && string.Equals(m.InternalSourceKey ?? string.Empty, internalSourceKey ?? string.Empty,
                                         StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Requires a client id, a platform code and a lookup value id. Any existing mapping with
        /// the same natural key is updated and keeps its id and CreatedAt. Otherwise a new one is
        /// inserted.
        /// </summary>
        public bool SavePlatformLookupMapping(RecruitmentPlatformLookupMappingDto mapping)
        {
            if (string.IsNullOrWhiteSpace(mapping.ClientId) || string.IsNullOrWhiteSpace(mapping.PlatformCode)
                || mapping.IdRecruitmentPlatformLookupValue == Guid.Empty)
                return false;

            var existing = FindPlatformLookupMapping(
                mapping.ClientId,
                mapping.PlatformCode,
                mapping.LookupKind,
                mapping.InternalSourceType,
                mapping.InternalSourceId,
                mapping.InternalSourceKey);

            mapping.UpdatedAt = DateTime.Now;
            if (existing == null)
            {
                mapping.IdRecruitmentPlatformLookupMapping = mapping.IdRecruitmentPlatformLookupMapping == Guid.Empty
                    ? Guid.NewGuid()
                    : mapping.IdRecruitmentPlatformLookupMapping;
                mapping.CreatedAt = DateTime.Now;
                return _repository.Insert(mapping);
            }

            mapping.IdRecruitmentPlatformLookupMapping = existing.IdRecruitmentPlatformLookupMapping;
            mapping.CreatedAt = existing.CreatedAt;
            return _repository.Update(mapping);
        }

        /// <summary>
        /// Soft-deletes by setting DeletedAt. Returns false for an empty id, a missing row or a row
        /// that is already deleted, so a second call on the same id fails.
        /// </summary>
        public bool DeletePlatformLookupMapping(Guid idRecruitmentPlatformLookupMapping)
        {
            if (idRecruitmentPlatformLookupMapping == Guid.Empty) return false;
            var existing = _repository.Get<RecruitmentPlatformLookupMappingDto>(idRecruitmentPlatformLookupMapping);
            if (existing == null || existing.DeletedAt.HasValue) return false;
            existing.DeletedAt = DateTime.Now;
            existing.UpdatedAt = DateTime.Now;
            return _repository.Update(existing);
        }

        /// <summary>
        /// Upserts by platform code, kind and external code, comparing both codes ignoring case but
        /// without trimming. The whole table is loaded to find a live match. A match keeps its id
        /// and CreatedAt, and the incoming values replace the rest.
        /// </summary>
        public bool UpsertPlatformLookupValue(RecruitmentPlatformLookupValueDto lookupValue)
        {
            if (string.IsNullOrWhiteSpace(lookupValue.PlatformCode) || string.IsNullOrWhiteSpace(lookupValue.ExternalCode)
                || string.IsNullOrWhiteSpace(lookupValue.ExternalLabel))
                return false;

            var existing = _repository.GetAll<RecruitmentPlatformLookupValueDto>()
                .FirstOrDefault(v => !v.DeletedAt.HasValue
                                     && string.Equals(v.PlatformCode, lookupValue.PlatformCode, StringComparison.OrdinalIgnoreCase)
                                     && v.LookupKind == lookupValue.LookupKind
                                     && string.Equals(v.ExternalCode, lookupValue.ExternalCode, StringComparison.OrdinalIgnoreCase));

            lookupValue.UpdatedAt = DateTime.Now;
            if (existing == null)
            {
                lookupValue.IdRecruitmentPlatformLookupValue = lookupValue.IdRecruitmentPlatformLookupValue == Guid.Empty
                    ? Guid.NewGuid()
                    : lookupValue.IdRecruitmentPlatformLookupValue;
                lookupValue.CreatedAt = DateTime.Now;
                return _repository.Insert(lookupValue);
            }

            lookupValue.IdRecruitmentPlatformLookupValue = existing.IdRecruitmentPlatformLookupValue;
            lookupValue.CreatedAt = existing.CreatedAt;
            return _repository.Update(lookupValue);
        }

        /// <summary>
        /// Returns live vacancies whose status is Open, newest first by CreatedAt.
        /// </summary>
        public List<RecruitmentVacancyDto> GetOpenVacancies()
        {
            return _repository.GetAll<RecruitmentVacancyDto>(CrudOrderBy.Desc("CreatedAt"))
                .Where(v => !v.DeletedAt.HasValue && v.Status == RecruitmentVacancyStatus.Open)
                .ToList();
        }

        /// <summary>
        /// Flattens a vacancy into names for display or text building. A missing or soft-deleted
        /// vacancy yields a profile holding only the requested id. Each optional foreign key is
        /// resolved with its own Get call through nv, so an empty key gives a null name.
        /// </summary>
        public RecruitmentVacancyProfileModel BuildVacancyProfile(Guid idRecruitmentVacancy)
        {
            var vacancy = _repository.Get<RecruitmentVacancyDto>(idRecruitmentVacancy);
            if (vacancy == null || vacancy.DeletedAt.HasValue)
                return new RecruitmentVacancyProfileModel { IdRecruitmentVacancy = idRecruitmentVacancy };

            var vacancySkills = GetVacancySkills(idRecruitmentVacancy);
            // Skill names are looked up from the full skill table, so a skill row whose id is
            // unknown or whose name is blank is left out below.
            var skillNames = _repository.GetAll<SkillDto>().ToDictionary(s => s.IdSkill, s => s.Name);

            var profile = new RecruitmentVacancyProfileModel
            {
                IdRecruitmentVacancy = vacancy.IdRecruitmentVacancy,
                JobTitle = vacancy.JobTitle,
                DepartmentName = nv(vacancy.IdDepartment, id => _repository.Get<DepartmentDto>(id)?.Name),
                LocationName = nv(vacancy.IdCity, id => _repository.Get<CityDto>(id)?.Name),
                ContractTypeName = nv(vacancy.IdContract, id => _repository.Get<ContractDto>(id)?.Name),
                SeniorityName = nv(vacancy.IdCareerFunction, id => _repository.Get<CareerFunctionDto>(id)?.Name),
                WorkModelCode = MapWorkModelCode(vacancy.WorkModel),
                CompanyContext = vacancy.CompanyContext,
                CompanyDescription = vacancy.CompanyDescription,
                SalaryRange = vacancy.SalaryRange,
                Tone = vacancy.Tone,
                Language = vacancy.Language
            };

            // IsRequired splits skills into required and nice-to-have lists, in the order the
            // vacancy's skill rows were returned.
            foreach (var row in vacancySkills)
            {
                if (!skillNames.TryGetValue(row.IdSkill, out var name) || string.IsNullOrWhiteSpace(name))
                    continue;

                if (row.IsRequired)
                    profile.RequiredSkills.Add(name);
                else
                    profile.NiceToHaveSkills.Add(name);
            }

            var benefitIds = GetVacancyBenefits(idRecruitmentVacancy).Select(b => b.IdBenefit).ToList();
            var responsibilityIds = GetVacancyResponsibilities(idRecruitmentVacancy).Select(r => r.IdResponsibility).ToList();
            var educationIds = GetVacancyEducation(idRecruitmentVacancy).Select(e => e.IdAcademicDegree).ToList();

            // Names appear in the order of the master tables, not the order of the junction rows,
            // and ids with no master row are silently dropped.
            profile.Benefits = _repository.GetAll<BenefitDto>()
                .Where(b => benefitIds.Contains(b.IdBenefit))
                .Select(b => b.Name)
                .ToList();
            profile.Responsibilities = _repository.GetAll<ResponsibilityDto>()
                .Where(r => responsibilityIds.Contains(r.IdResponsibility))
                .Select(r => r.Name)
                .ToList();
            // Academic degree ids are nullable here, so rows without an id can never match.
            profile.EducationRequirements = _repository.GetAll<AcademicDegreeDto>()
                .Where(a => a.IdAcademicDegree.HasValue && educationIds.Contains(a.IdAcademicDegree.Value))
                .Select(a => a.Name)
                .ToList();

            return profile;
        }

        /// <summary>
        /// Builds one board row for each live candidate, restricted to one vacancy when an id is
        /// given. Vacancy titles come from live vacancies only, so a candidate of a deleted vacancy
        /// gets an empty title. The overall score and recommendation come from the candidate's
        /// latest ranking by RankedAt.
        /// </summary>
        public List<PipelineCandidateViewModel> GetPipelineCandidates(Guid? idRecruitmentVacancy)
        {
            var vacancies = _repository.GetAll<RecruitmentVacancyDto>()
                .Where(v => !v.DeletedAt.HasValue)
                .ToDictionary(v => v.IdRecruitmentVacancy, v => v.JobTitle);

            var candidates = _repository.GetAll<RecruitmentCandidateDto>()
                .Where(c => !c.DeletedAt.HasValue)
                .Where(c => !idRecruitmentVacancy.HasValue || c.IdRecruitmentVacancy == idRecruitmentVacancy.Value)
                .ToList();

            var rankings = _repository.GetAll<RecruitmentCandidateRankingDto>()
                .Where(r => !r.DeletedAt.HasValue)
                .GroupBy(r => r.IdRecruitmentCandidate)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.RankedAt).First());
            return candidates.Select(c =>
            {
                rankings.TryGetValue(c.IdRecruitmentCandidate, out var latestRanking);
                vacancies.TryGetValue(c.IdRecruitmentVacancy, out var title);
                // Interview data is loaded for each candidate through
                // GetCandidateInterviewSummary, which reads that candidate's sessions and scores.
                var interviewSummary = GetCandidateInterviewSummary(c.IdRecruitmentCandidate);
                return new PipelineCandidateViewModel
                {
                    IdRecruitmentCandidate = c.IdRecruitmentCandidate,
                    IdRecruitmentVacancy = c.IdRecruitmentVacancy,
                    VacancyTitle = title ?? string.Empty,
                    IdRecruitmentPipelineStage = c.IdRecruitmentPipelineStage,
                    CandidateName = c.CandidateName,
                    Email = c.Email,
                    Source = c.Source,
                    OverallScore = latestRanking?.OverallScore,
                    InterviewScore = interviewSummary.LatestInterviewScore,
                    HasScheduledInterview = interviewSummary.HasScheduledInterview,
                    Recommendation = latestRanking?.Recommendation,
                    IsDisqualified = c.IsDisqualified
                };
            }).ToList();
        }

        /// <summary>
        /// A null stage id is accepted and clears the candidate's stage. Missing or soft-deleted
        /// candidates return false. The stage id is not checked against existing stages.
        /// </summary>
        public bool UpdateCandidatePipelineStage(Guid idRecruitmentCandidate, Guid? idRecruitmentPipelineStage)
        {
            var candidate = _repository.Get<RecruitmentCandidateDto>(idRecruitmentCandidate);
            if (candidate == null || candidate.DeletedAt.HasValue)
                return false;

            candidate.IdRecruitmentPipelineStage = idRecruitmentPipelineStage;
            candidate.UpdatedAt = DateTime.Now;
            return _repository.Update(candidate);
        }

        /// <summary>
        /// Returns live templates whose IsActive is true, in name order.
        /// GetActiveScorecardTemplates returns the same list.
        /// </summary>
        public List<RecruitmentScorecardTemplateDto> GetScorecardTemplates()
        {
            return _repository.GetAll<RecruitmentScorecardTemplateDto>(CrudOrderBy.Ascending("Name"))
                .Where(t => !t.DeletedAt.HasValue && t.IsActive)
                .ToList();
        }

        public List<RecruitmentScorecardTemplateDto> GetActiveScorecardTemplates()
            => GetScorecardTemplates();

        public List<RecruitmentScorecardCriterionDto> GetScorecardCriteria(Guid idRecruitmentScorecardTemplate)
        {
            if (idRecruitmentScorecardTemplate == Guid.Empty) return new List<RecruitmentScorecardCriterionDto>();
            return _repository.GetByColumn<RecruitmentScorecardCriterionDto>(
                idRecruitmentScorecardTemplate,
                "IdRecruitmentScorecardTemplate",
                CrudOrderBy.Ascending("SortOrder"));
        }

        /// <summary>
        /// Averages the weighted scores of the template's completed, live sessions, optionally
        /// leaving one session out. Sessions with no live score rows, or whose calculator result is
        /// null, are skipped. The average is rounded to two places with midpoints away from zero.
        /// For example, 3.5 and 4.25 average 3.875, which becomes 3.88. The result is null when no
        /// session contributes.
        /// </summary>
        public decimal? GetScorecardTemplateAverageWeightedScore(
            Guid idRecruitmentScorecardTemplate,
            Guid? excludeInterviewSessionId = null)
        {
            if (idRecruitmentScorecardTemplate == Guid.Empty)
                return null;

            var completedSessions = _repository
                .GetByColumn<RecruitmentInterviewSessionDto>(
                    idRecruitmentScorecardTemplate,
                    "IdRecruitmentScorecardTemplate")
                .Where(session =>
                    !session.DeletedAt.HasValue
                    && session.Status == RecruitmentInterviewSessionStatus.Completed
                    && (!excludeInterviewSessionId.HasValue
                        || session.IdRecruitmentInterviewSession != excludeInterviewSessionId.Value))
                .ToList();

            if (completedSessions.Count == 0)
                return null;

            var criteria = GetScorecardCriteria(idRecruitmentScorecardTemplate);
            if (criteria.Count == 0)
                return null;

            var sessionIds = completedSessions.Select(session => session.IdRecruitmentInterviewSession).ToList();
            var scoresBySession = _repository.GetAll<RecruitmentInterviewScoreDto>()
                .Where(score => !score.DeletedAt.HasValue
                                && score.IdRecruitmentInterviewSession.HasValue
                                && sessionIds.Contains(score.IdRecruitmentInterviewSession.Value))
                .GroupBy(score => score.IdRecruitmentInterviewSession!.Value)
                .ToDictionary(group => group.Key, group => group.ToList());

            var weightedScores = new List<decimal>();
            foreach (var session in completedSessions)
            {
                if (!scoresBySession.TryGetValue(session.IdRecruitmentInterviewSession, out var scores))
                    continue;

                var weighted = RecruitmentInterviewScoreCalculator.CalculateWeightedScore(scores, criteria);
                if (weighted.HasValue)
                    weightedScores.Add(weighted.Value);
            }

            if (weightedScores.Count == 0) return null;

            var average = weightedScores.Average();
            return Math.Round(average, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Shared delete-then-insert for the vacancy junction tables. Empty vacancy ids return
        /// false before anything is deleted. Null id lists only delete. Ids are filtered for empty
        /// and made distinct before the factory runs, and the method stops with false at the first
        /// failed insert.
        /// </summary>
        private bool ReplaceVacancyJunction<TDto>(
            Guid idRecruitmentVacancy,
            IEnumerable<Guid> ids,
            Func<Guid, TDto> factory) where TDto : class
        {
            if (idRecruitmentVacancy == Guid.Empty) return false;

            var idColumn = GetVacancyForeignKeyColumnName<TDto>();
            _repository.DeleteByColumn<TDto>(idRecruitmentVacancy, idColumn);

            foreach (var id in (ids ?? Enumerable.Empty<Guid>()).Where(x => x != Guid.Empty).Distinct())
            {
                var dto = factory(id);
                if (!_repository.Insert(dto)) return false;
            }

            return true;
        }

        /// <summary>
        /// nameof returns only the member's simple name, so every branch, including the fallback,
        /// yields "IdRecruitmentVacancy".
        /// </summary>
        private static string GetVacancyForeignKeyColumnName<TDto>()
        {
            var name = typeof(TDto).Name;
            return name switch
            {
                nameof(RecruitmentVacancyBenefitDto) => nameof(RecruitmentVacancyBenefitDto.IdRecruitmentVacancy),
                nameof(RecruitmentVacancyResponsibilityDto) => nameof(RecruitmentVacancyResponsibilityDto.IdRecruitmentVacancy),
                nameof(RecruitmentVacancyEducationDto) => nameof(RecruitmentVacancyEducationDto.IdRecruitmentVacancy),
                _ => nameof(RecruitmentVacancySkillDto.IdRecruitmentVacancy)
            };
        }

        /// <summary>
        /// Maps the enum to lower-case codes. Any value not listed gives "unspecified".
        /// </summary>
        private static string MapWorkModelCode(RecruitmentVacancyWorkModel workModel)
        {
            return workModel switch
            {
                RecruitmentVacancyWorkModel.Onsite => "onsite",
                RecruitmentVacancyWorkModel.Hybrid => "hybrid",
                RecruitmentVacancyWorkModel.Remote => "remote",
                _ => "unspecified"
            };
        }

        /// <summary>
        /// Builds the recruitment dashboard for a period and compares it with the period of equal
        /// length just before it. Only the date parts of the bounds are used, and both ends are
        /// included. All vacancies, candidates and departments are loaded once and counted in
        /// memory. Rows with no CreatedAt are treated as created today throughout.
        /// </summary>
        public RecruitmentDashboardSectionViewModel GetRecruitmentDashboardData(RecruitmentOnboardingDashboardFilter filter)
        {
            var periodStart = filter.PeriodStart.Date;
            var periodEnd = filter.PeriodEnd.Date;
            var previousPeriod = GetPreviousPeriod(periodStart, periodEnd);
            var previousPeriodStart = previousPeriod.Start;
            var previousPeriodEnd = previousPeriod.End;
            var today = DateTime.Today;
            // The fixed hired stage id marks hires. Candidates in that stage are excluded from
            // in-process counts and counted as hirings.
            var hiredStageId = AppIdentifiers.idRecruitmentPipelineStageHired;

            var vacancies = _repository.GetAll<RecruitmentVacancyDto>()
                .Where(vacancy => !vacancy.DeletedAt.HasValue)
                .ToList();
            var candidates = _repository.GetAll<RecruitmentCandidateDto>()
                .Where(candidate => !candidate.DeletedAt.HasValue)
                .ToList();
            var departments = _repository.GetAll<DepartmentDto>()
                .ToDictionary(department => department.IdDepartment, department => department.Name ?? string.Empty);
            var pipelineStages = GetPipelineStages(activeOnly: true);

            var vacancyById = vacancies.ToDictionary(vacancy => vacancy.IdRecruitmentVacancy);
            var openVacancies = vacancies.Where(vacancy => vacancy.Status == RecruitmentVacancyStatus.Open).ToList();
            var openVacanciesCount = openVacancies.Count;
            // Counts every vacancy that is open now and was created on or before the previous end,
            // plus any non-open vacancy created on or before the previous end and last updated on
            // or after the previous start. A vacancy with no CreatedAt is treated as created today.
            var previousOpenVacanciesCount = vacancies.Count(vacancy =>
                (vacancy.CreatedAt?.Date ?? today) <= previousPeriodEnd
                && (vacancy.Status == RecruitmentVacancyStatus.Open
                    || vacancy.UpdatedAt.HasValue && vacancy.UpdatedAt.Value.Date >= previousPeriodStart));

            // Applications are candidates created within the period. A candidate with no CreatedAt
            // is never counted here, because IsDateInPeriod returns false for null.
            var applicationsReceived = candidates
                .Where(candidate => IsDateInPeriod(candidate.CreatedAt, periodStart, periodEnd))
                .ToList();
            var previousApplicationsReceived = candidates
                .Where(candidate => IsDateInPeriod(candidate.CreatedAt, previousPeriodStart, previousPeriodEnd))
                .ToList();

            // In process means not disqualified, not hired, created on or before the period end,
            // and either created on or after the start or last updated on or after the start. For
            // example, a candidate created before the start and updated inside the period counts,
            // and one created and last updated before the start does not.
            var inProcess = candidates.Where(candidate =>
                    !candidate.IsDisqualified
                    && candidate.IdRecruitmentPipelineStage != hiredStageId
                    && (candidate.CreatedAt?.Date ?? today) <= periodEnd
                    && ((candidate.CreatedAt?.Date ?? today) >= periodStart
                        || (candidate.UpdatedAt ?? candidate.CreatedAt)?.Date >= periodStart))
                .ToList();
            var previousInProcess = candidates.Where(candidate =>
                    !candidate.IsDisqualified
                    && candidate.IdRecruitmentPipelineStage != hiredStageId
                    && (candidate.CreatedAt?.Date ?? today) <= previousPeriodEnd
                    && ((candidate.CreatedAt?.Date ?? today) >= previousPeriodStart
                        || (candidate.UpdatedAt ?? candidate.CreatedAt)?.Date >= previousPeriodStart))
                .ToList();

            // The hire date is taken as UpdatedAt, or CreatedAt when never updated, so any later
            // edit moves a hire into a later period.
            var hiringCandidates = candidates
                .Where(candidate => !candidate.IsDisqualified && candidate.IdRecruitmentPipelineStage == hiredStageId)
                .ToList();
            var hirings = hiringCandidates
                .Where(candidate => IsDateInPeriod(candidate.UpdatedAt ?? candidate.CreatedAt, periodStart, periodEnd))
                .ToList();
            var previousHirings = hiringCandidates
                .Where(candidate => IsDateInPeriod(candidate.UpdatedAt ?? candidate.CreatedAt, previousPeriodStart, previousPeriodEnd))
                .ToList();

            // Days to hire run from the created date to the hire date, floored at zero. For
            // example, created on day 3 and last updated on day 17 gives 14 days.
            var averageHiringDays = hirings
                .Select(candidate => (decimal)Math.Max(0, ((candidate.UpdatedAt ?? candidate.CreatedAt ?? today).Date - (candidate.CreatedAt ?? today).Date).TotalDays))
                .ToList();
            var previousAverageHiringDays = previousHirings
                .Select(candidate => (decimal)Math.Max(0, ((candidate.UpdatedAt ?? candidate.CreatedAt ?? today).Date - (candidate.CreatedAt ?? today).Date).TotalDays))
                .ToList();

            // The share of this period's applications matched by this period's hires, rounded to
            // one place with the default to-even rule. For example, 2 hires over 3 applications
            // gives 66.7. The hired candidates need not be among the period's applications. With
            // no applications the rate is null.
            decimal? conversionRatePercent = applicationsReceived.Count > 0
                ? Math.Round(hirings.Count * 100m / applicationsReceived.Count, 1)
                : null;
            decimal? previousConversionRatePercent = previousApplicationsReceived.Count > 0
                ? Math.Round(previousHirings.Count * 100m / previousApplicationsReceived.Count, 1)
                : null;

            var activePipelineStages = pipelineStages
                .Where(stage => stage.ShowInFunnelChart)
                .OrderBy(stage => stage.SortOrder)
                .ToList();
            var funnelStageIds = new HashSet<Guid>(activePipelineStages.Select(stage => stage.IdRecruitmentPipelineStage));
            var funnelStageSortOrderById = activePipelineStages.ToDictionary(stage => stage.IdRecruitmentPipelineStage, stage => stage.SortOrder);
            // Maps each non-disqualified candidate in a funnel stage, created on or before the
            // period end, to that stage's sort order. There is no lower date bound, so older
            // candidates still in the pipeline are included.
            var candidateStageSortOrders = candidates
                .Where(candidate =>
                    !candidate.IsDisqualified
                    && candidate.IdRecruitmentPipelineStage.HasValue
                    && funnelStageIds.Contains(candidate.IdRecruitmentPipelineStage.Value)
                    && funnelStageSortOrderById.ContainsKey(candidate.IdRecruitmentPipelineStage.Value)
                    && (candidate.CreatedAt?.Date ?? today) <= periodEnd)
                .Select(candidate => funnelStageSortOrderById[candidate.IdRecruitmentPipelineStage!.Value])
                .ToList();

            // The funnel is cumulative. Each stage counts candidates at that stage or any later
            // one. For example, stages ordered 1, 2, 3 holding 5, 3 and 2 candidates show 10, 5
            // and 2.
            var funnelStages = activePipelineStages
                .Select(stage => new DashboardFunnelStageViewModel
                {
                    Label = stage.Name,
                    SortOrder = stage.SortOrder,
                    Count = candidateStageSortOrders.Count(sortOrder => sortOrder >= stage.SortOrder),
                    Color = stage.ChartColor ?? string.Empty
                })
                .ToList();

            // Groups this period's applications by the department of their vacancy. A candidate
            // whose vacancy is not among the live vacancies falls into the null group, which
            // resolves to the other label. Bars are sorted by count, highest first, then by label.
            var departmentBars = applicationsReceived
                .GroupBy(candidate =>
                {
                    if (!vacancyById.TryGetValue(candidate.IdRecruitmentVacancy, out var vacancy))
                        return (Guid?)null;
                    return vacancy.IdDepartment;
                })
                .Select(group => new DashboardBarSliceViewModel
                {
                    Label = ResolveDepartmentLabel(group.Key, departments),
                    Count = group.Count()
                })
                .OrderByDescending(slice => slice.Count)
                .ThenBy(slice => slice.Label, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // One row per open vacancy. Days open run from its creation date to today, floored at
            // zero. The candidate count includes every non-disqualified live candidate of the
            // vacancy, whatever their stage. Longest-open vacancies come first.
            var vacancyRows = openVacancies
                .Select(vacancy => new RecruitmentDashboardVacancyRowViewModel
                {
                    IdRecruitmentVacancy = vacancy.IdRecruitmentVacancy,
                    JobTitle = vacancy.JobTitle,
                    DepartmentName = ResolveDepartmentLabel(vacancy.IdDepartment, departments),
                    DaysOpen = Math.Max(0, (today - (vacancy.CreatedAt?.Date ?? today)).Days),
                    CandidateCount = candidates.Count(candidate => candidate.IdRecruitmentVacancy == vacancy.IdRecruitmentVacancy && !candidate.IsDisqualified)
                })
                .OrderByDescending(row => row.DaysOpen)
                .ThenBy(row => row.JobTitle, StringComparer.OrdinalIgnoreCase)
                .ToList();

            return new RecruitmentDashboardSectionViewModel
            {
                Kpis = new RecruitmentDashboardKpiViewModel
                {
                    OpenVacanciesCount = openVacanciesCount,
                    ApplicationsReceivedCount = applicationsReceived.Count,
                    InProcessCount = inProcess.Count,
                    HiringsCount = hirings.Count,
                    AverageHiringDays = averageHiringDays.Count > 0 ? Math.Round(averageHiringDays.Average(), 1) : null,
                    ConversionRatePercent = conversionRatePercent,
                    OpenVacanciesTrendDelta = openVacanciesCount - previousOpenVacanciesCount,
                    ApplicationsReceivedTrendDelta = applicationsReceived.Count - previousApplicationsReceived.Count,
                    InProcessTrendDelta = inProcess.Count - previousInProcess.Count,
                    HiringsTrendDelta = hirings.Count - previousHirings.Count,
                    AverageHiringDaysTrendDelta = ComputeAverageDelta(averageHiringDays, previousAverageHiringDays),
                    ConversionRateTrendDelta = conversionRatePercent.HasValue && previousConversionRatePercent.HasValue
                        ? conversionRatePercent.Value - previousConversionRatePercent.Value
                        : null
                },
                FunnelStages = funnelStages,
                DepartmentBars = departmentBars,
                VacancyRows = vacancyRows
            };
        }

        /// <summary>
        /// Builds the previous period with the same number of days, ending the day before the
        /// start. For example, a ten-day period from day 11 to day 20 gives day 1 to day 10.
        /// </summary>
        private static (DateTime Start, DateTime End) GetPreviousPeriod(DateTime periodStart, DateTime periodEnd)
        {
            var days = (periodEnd - periodStart).Days + 1;
            var previousEnd = periodStart.AddDays(-1);
            var previousStart = previousEnd.AddDays(-(days - 1));
            return (previousStart, previousEnd);
        }

        /// <summary>
        /// Compares only date parts and includes both ends. A null value is never in the period.
        /// </summary>
        private static bool IsDateInPeriod(DateTime? value, DateTime periodStart, DateTime periodEnd)
        {
            if (!value.HasValue) return false;
            var date = value.Value.Date;
            return date >= periodStart && date <= periodEnd;
        }

        /// <summary>
        /// Returns marker labels instead of names for special cases. A null or empty id, an unknown
        /// id or a blank name gives the other marker. The fixed department identifier gets its own
        /// marker, and it is checked before the name lookup.
        /// </summary>
        private static string ResolveDepartmentLabel(Guid? idDepartment, IReadOnlyDictionary<Guid, string> departments)
        {
            if (!idDepartment.HasValue || idDepartment.Value == Guid.Empty)
                return "__dashboard_other__";

            if (idDepartment.Value == AppIdentifiers.idDepartment)
                return "__dashboard_no_department__";

            if (!departments.TryGetValue(idDepartment.Value, out var label) || string.IsNullOrWhiteSpace(label))
                return "__dashboard_other__";

            return label;
        }

        /// <summary>
        /// Null when either period has no values. Otherwise the difference of the two averages
        /// rounded to one place. For example, current values 10 and 20 against a previous 12 gives
        /// 3.0.
        /// </summary>
        private static decimal? ComputeAverageDelta(
            IReadOnlyList<decimal> currentValues,
            IReadOnlyList<decimal> previousValues)
        {
            if (currentValues.Count == 0 || previousValues.Count == 0) return null;
            return Math.Round(currentValues.Average() - previousValues.Average(), 1);
        }

        /// <summary>
        /// Returns the candidate's live sessions, newest scheduled first, each with its template
        /// name, interviewer name and weighted score. Templates, employees, criteria and scores are
        /// loaded once for all sessions and then looked up per session.
        /// </summary>
        public List<InterviewSessionViewModel> GetInterviewSessions(Guid idRecruitmentCandidate)
        {
            if (idRecruitmentCandidate == Guid.Empty) return new List<InterviewSessionViewModel>();

            var sessions = _repository
                .GetByColumn<RecruitmentInterviewSessionDto>(idRecruitmentCandidate, "IdRecruitmentCandidate")
                .Where(s => !s.DeletedAt.HasValue)
                .OrderByDescending(s => s.ScheduledAt)
                .ToList();
            if (sessions.Count == 0)
                return new List<InterviewSessionViewModel>();

            var templateIds = sessions.Select(s => s.IdRecruitmentScorecardTemplate).Distinct().ToList();
            // Templates are not filtered by DeletedAt or IsActive, so sessions keep their template
            // name and score range after the template is retired.
            var templates = _repository.GetAll<RecruitmentScorecardTemplateDto>()
                .Where(t => templateIds.Contains(t.IdRecruitmentScorecardTemplate))
                .ToDictionary(t => t.IdRecruitmentScorecardTemplate);

            var interviewerIds = sessions.Select(s => s.IdInterviewerEmployee).Distinct().ToList();
            var employees = _repository.GetAll<EmployeeDto>()
                .Where(e => interviewerIds.Contains(e.IdEmployees))
                .ToDictionary(e => e.IdEmployees);

            // Every template id gets an entry, even when its criteria list is empty, so the
            // criteria lookup below always finds a list.
            var criteriaByTemplate = templateIds.ToDictionary(
                id => id,
                id => GetScorecardCriteria(id));

            var sessionIds = sessions.Select(s => s.IdRecruitmentInterviewSession).ToList();
            var allScores = _repository.GetAll<RecruitmentInterviewScoreDto>()
                .Where(s => !s.DeletedAt.HasValue
                            && s.IdRecruitmentInterviewSession.HasValue
                            && sessionIds.Contains(s.IdRecruitmentInterviewSession.Value))
                .ToList();
            var scoresBySession = allScores
                .GroupBy(s => s.IdRecruitmentInterviewSession!.Value)
                .ToDictionary(g => g.Key, g => g.ToList());

            // Without a template, the score range falls back to 1 to 5. The weighted score is
            // computed only when the session has at least one live score row.
            return sessions.Select(session =>
            {
                templates.TryGetValue(session.IdRecruitmentScorecardTemplate, out var template);
                employees.TryGetValue(session.IdInterviewerEmployee, out var interviewer);
                scoresBySession.TryGetValue(session.IdRecruitmentInterviewSession, out var sessionScores);
                criteriaByTemplate.TryGetValue(session.IdRecruitmentScorecardTemplate, out var criteria);

                return new InterviewSessionViewModel
                {
                    IdRecruitmentInterviewSession = session.IdRecruitmentInterviewSession,
                    IdRecruitmentCandidate = session.IdRecruitmentCandidate,
                    IdRecruitmentScorecardTemplate = session.IdRecruitmentScorecardTemplate,
                    ScorecardTemplateName = template?.Name ?? string.Empty,
                    IdInterviewerEmployee = session.IdInterviewerEmployee,
                    InterviewerName = interviewer?.Name ?? string.Empty,
                    ScheduledAt = session.ScheduledAt,
                    CompletedAt = session.CompletedAt,
                    Status = session.Status,
                    SessionNotes = session.SessionNotes,
                    MinScore = template?.MinScore ?? 1,
                    MaxScore = template?.MaxScore ?? 5,
                    WeightedScore = sessionScores != null && criteria != null
                        ? RecruitmentInterviewScoreCalculator.CalculateWeightedScore(sessionScores, criteria)
                        : null
                };
            }).ToList();
        }

        /// <summary>
        /// Like GetInterviewSessions, but covers every live candidate of one vacancy and adds
        /// candidate and vacancy details plus a draft flag. A null or empty vacancy id, no
        /// candidates or no sessions gives an empty list. Sessions are ordered newest scheduled
        /// first across all candidates.
        /// </summary>
        public List<VacancyInterviewSessionViewModel> GetInterviewSessionsByVacancy(Guid? idRecruitmentVacancy)
        {
            if (!idRecruitmentVacancy.HasValue || idRecruitmentVacancy.Value == Guid.Empty)
                return new List<VacancyInterviewSessionViewModel>();

            var candidates = _repository.GetAll<RecruitmentCandidateDto>()
                .Where(c => !c.DeletedAt.HasValue && c.IdRecruitmentVacancy == idRecruitmentVacancy.Value)
                .ToList();
            if (candidates.Count == 0)
                return new List<VacancyInterviewSessionViewModel>();

            var candidateById = candidates.ToDictionary(c => c.IdRecruitmentCandidate);
            var candidateIds = new HashSet<Guid>(candidateById.Keys);
            var vacancyIds = candidates.Select(c => c.IdRecruitmentVacancy).Distinct().ToList();
            var vacancies = _repository.GetAll<RecruitmentVacancyDto>()
                .Where(v => vacancyIds.Contains(v.IdRecruitmentVacancy))
                .ToDictionary(v => v.IdRecruitmentVacancy, v => v.JobTitle ?? string.Empty);

            var sessions = _repository.GetAll<RecruitmentInterviewSessionDto>()
                .Where(s => !s.DeletedAt.HasValue && candidateIds.Contains(s.IdRecruitmentCandidate))
                .OrderByDescending(s => s.ScheduledAt)
                .ToList();
            if (sessions.Count == 0)
                return new List<VacancyInterviewSessionViewModel>();

            var templateIds = sessions.Select(s => s.IdRecruitmentScorecardTemplate).Distinct().ToList();
            var templates = _repository.GetAll<RecruitmentScorecardTemplateDto>()
                .Where(t => templateIds.Contains(t.IdRecruitmentScorecardTemplate))
                .ToDictionary(t => t.IdRecruitmentScorecardTemplate);

            var interviewerIds = sessions.Select(s => s.IdInterviewerEmployee).Distinct().ToList();
            var employees = _repository.GetAll<EmployeeDto>()
                .Where(e => interviewerIds.Contains(e.IdEmployees))
                .ToDictionary(e => e.IdEmployees);

            var criteriaByTemplate = templateIds.ToDictionary(
                id => id,
                id => GetScorecardCriteria(id));

            var sessionIds = sessions.Select(s => s.IdRecruitmentInterviewSession).ToList();
            var allScores = _repository.GetAll<RecruitmentInterviewScoreDto>()
                .Where(s => !s.DeletedAt.HasValue
                            && s.IdRecruitmentInterviewSession.HasValue
                            && sessionIds.Contains(s.IdRecruitmentInterviewSession.Value))
                .ToList();
            var scoresBySession = allScores
                .GroupBy(s => s.IdRecruitmentInterviewSession!.Value)
                .ToDictionary(g => g.Key, g => g.ToList());

            return sessions.Select(session =>
            {
                templates.TryGetValue(session.IdRecruitmentScorecardTemplate, out var template);
                employees.TryGetValue(session.IdInterviewerEmployee, out var interviewer);
                scoresBySession.TryGetValue(session.IdRecruitmentInterviewSession, out var sessionScores);
                criteriaByTemplate.TryGetValue(session.IdRecruitmentScorecardTemplate, out var criteria);
                candidateById.TryGetValue(session.IdRecruitmentCandidate, out var candidate);

                var vacancyId = candidate?.IdRecruitmentVacancy ?? Guid.Empty;
                vacancies.TryGetValue(vacancyId, out var vacancyTitle);

                // Only live criteria count toward the required number of scores, while any score
                // row with a value counts as scored.
                var criteriaCount = criteria?.Count(c => !c.DeletedAt.HasValue) ?? 0;
                var scoredCount = sessionScores?.Count(s => s.Score.HasValue) ?? 0;
                // A session has draft scores when it is still scheduled, has at least one score
                // row, and either has fewer scored rows than live criteria or has a note on any
                // row. For example, 4 criteria with 3 scored rows is a draft. A fully scored
                // session with no notes is not.
                var hasDraftScores = session.Status == RecruitmentInterviewSessionStatus.Scheduled
                                     && sessionScores is { Count: > 0 }
                                     && (scoredCount < criteriaCount
                                         || sessionScores.Any(s => !string.IsNullOrWhiteSpace(s.Notes)));

                return new VacancyInterviewSessionViewModel
                {
                    IdRecruitmentInterviewSession = session.IdRecruitmentInterviewSession,
                    IdRecruitmentCandidate = session.IdRecruitmentCandidate,
                    IdRecruitmentVacancy = vacancyId,
                    VacancyTitle = vacancyTitle ?? string.Empty,
                    CandidateName = candidate?.CandidateName ?? candidate?.Email ?? "—",
                    CandidateEmail = candidate?.Email,
                    IdRecruitmentScorecardTemplate = session.IdRecruitmentScorecardTemplate,
                    ScorecardTemplateName = template?.Name ?? string.Empty,
                    IdInterviewerEmployee = session.IdInterviewerEmployee,
                    InterviewerName = interviewer?.Name ?? string.Empty,
                    ScheduledAt = session.ScheduledAt,
                    CompletedAt = session.CompletedAt,
                    Status = session.Status,
                    SessionNotes = session.SessionNotes,
                    MinScore = template?.MinScore ?? 1,
                    MaxScore = template?.MaxScore ?? 5,
                    WeightedScore = sessionScores != null && criteria != null
                        ? RecruitmentInterviewScoreCalculator.CalculateWeightedScore(sessionScores, criteria)
                        : null,
                    HasDraftScores = hasDraftScores
                };
            }).ToList();
        }

        /// <summary>
        /// A soft-deleted session is returned as null, the same as a missing one, so callers built
        /// on this method treat both alike.
        /// </summary>
        public RecruitmentInterviewSessionDto GetInterviewSession(Guid idRecruitmentInterviewSession)
        {
            if (idRecruitmentInterviewSession == Guid.Empty) return null;
            var session = _repository.Get<RecruitmentInterviewSessionDto>(idRecruitmentInterviewSession);
            return session is { DeletedAt: null } ? session : null;
        }

        /// <summary>
        /// Requires candidate, template and interviewer ids. When the id points to a live session,
        /// the incoming object is written over it as is. Otherwise it is inserted: an empty id gets
        /// a new one, and a supplied CreatedAt is kept.
        /// </summary>
        public bool SaveInterviewSession(RecruitmentInterviewSessionDto session)
        {
            if (session.IdRecruitmentCandidate == Guid.Empty
                || session.IdRecruitmentScorecardTemplate == Guid.Empty
                || session.IdInterviewerEmployee == Guid.Empty)
                return false;

            session.UpdatedAt = DateTime.Now;
            var existing = session.IdRecruitmentInterviewSession != Guid.Empty
                ? _repository.Get<RecruitmentInterviewSessionDto>(session.IdRecruitmentInterviewSession)
                : null;

            if (existing is not { DeletedAt: null })
            {
                if (session.IdRecruitmentInterviewSession == Guid.Empty)
                    session.IdRecruitmentInterviewSession = Guid.NewGuid();
                session.CreatedAt = session.CreatedAt ?? DateTime.Now;
                return _repository.Insert(session);
            }

            return _repository.Update(session);
        }

        /// <summary>
        /// Sets Cancelled on a live session whatever its current status. Missing or soft-deleted
        /// sessions return false.
        /// </summary>
        public bool CancelInterviewSession(Guid idRecruitmentInterviewSession)
        {
            var session = GetInterviewSession(idRecruitmentInterviewSession);
            if (session == null) return false;

            session.Status = RecruitmentInterviewSessionStatus.Cancelled;
            session.UpdatedAt = DateTime.Now;
            return _repository.Update(session);
        }

        public List<RecruitmentInterviewScoreDto> GetInterviewScoresForSession(Guid idRecruitmentInterviewSession)
        {
            if (idRecruitmentInterviewSession == Guid.Empty) return new List<RecruitmentInterviewScoreDto>();
            return _repository
                .GetByColumn<RecruitmentInterviewScoreDto>(idRecruitmentInterviewSession, "IdRecruitmentInterviewSession")
                .Where(s => !s.DeletedAt.HasValue)
                .ToList();
        }

        /// <summary>
        /// Saves notes and partial scores while the session is still open. Completed or cancelled
        /// sessions are rejected. Score rows with neither a value nor a note are dropped. The score
        /// rows are replaced before the session is updated, so a failed replacement leaves the
        /// session row unchanged.
        /// </summary>
        public bool SaveInterviewEvaluationDraft(
            Guid idRecruitmentInterviewSession,
            string? sessionNotes,
            IEnumerable<RecruitmentInterviewScoreDto> scores)
        {
            if (idRecruitmentInterviewSession == Guid.Empty) return false;

            var session = GetInterviewSession(idRecruitmentInterviewSession);
            if (session == null
                || session.Status == RecruitmentInterviewSessionStatus.Completed
                || session.Status == RecruitmentInterviewSessionStatus.Cancelled)
                return false;

            session.SessionNotes = sessionNotes;
            session.UpdatedAt = DateTime.Now;

            var scoreRows = (scores ?? Enumerable.Empty<RecruitmentInterviewScoreDto>())
                .Where(s => s.Score.HasValue || !string.IsNullOrWhiteSpace(s.Notes))
                .ToList();

            if (!ReplaceInterviewScoreRows(idRecruitmentInterviewSession, session.IdRecruitmentCandidate, scoreRows))
                return false;

            return _repository.Update(session);
        }

        /// <summary>
        /// Completes a session. It must be live and neither completed nor cancelled, and its
        /// template must exist and not be deleted. The validator gets every submitted row, the
        /// template's criteria and the template's min and max scores, and a false result stops the
        /// save. Unlike the draft save, no rows are filtered out before they are written.
        /// </summary>
        public bool CompleteInterviewSession(
            Guid idRecruitmentInterviewSession,
            string? sessionNotes,
            IEnumerable<RecruitmentInterviewScoreDto> scores)
        {
            if (idRecruitmentInterviewSession == Guid.Empty) return false;

            var session = GetInterviewSession(idRecruitmentInterviewSession);
            if (session == null
                || session.Status == RecruitmentInterviewSessionStatus.Completed
                || session.Status == RecruitmentInterviewSessionStatus.Cancelled)
                return false;

            var template = _repository.Get<RecruitmentScorecardTemplateDto>(session.IdRecruitmentScorecardTemplate);
            if (template is not { DeletedAt: null })
                return false;

            var criteria = GetScorecardCriteria(session.IdRecruitmentScorecardTemplate);
            var scoreList = (scores ?? Enumerable.Empty<RecruitmentInterviewScoreDto>()).ToList();
            if (!RecruitmentInterviewEvaluationValidator.AreAllCriteriaScored(
                    scoreList,
                    criteria,
                    template.MinScore,
                    template.MaxScore))
                return false;

            // These fields change only the in-memory session. They reach the store in the final
            // Update, after the score rows are replaced.
            session.SessionNotes = sessionNotes;
            session.Status = RecruitmentInterviewSessionStatus.Completed;
            session.CompletedAt = DateTime.Now;
            session.UpdatedAt = DateTime.Now;

            if (!ReplaceInterviewScoreRows(idRecruitmentInterviewSession, session.IdRecruitmentCandidate, scoreList))
                return false;

            return _repository.Update(session);
        }

        /// <summary>
        /// Keeps the session's stored notes and goes through the full completion path, so it fails
        /// for sessions that are already completed or cancelled.
        /// </summary>
        public bool ReplaceInterviewScores(Guid idRecruitmentInterviewSession, IEnumerable<RecruitmentInterviewScoreDto> scores)
        {
            var session = GetInterviewSession(idRecruitmentInterviewSession);
            if (session == null) return false;
            return CompleteInterviewSession(idRecruitmentInterviewSession, session.SessionNotes, scores);
        }

        /// <summary>
        /// Deletes every live score row of the session one by one, then inserts the new rows. The
        /// method stops with false at the first failure. Rows without a criterion id are skipped. A
        /// caller-supplied row id is kept. The session id, the candidate id and both timestamps are
        /// overwritten on each row.
        /// </summary>
        private bool ReplaceInterviewScoreRows(
            Guid idRecruitmentInterviewSession,
            Guid idRecruitmentCandidate,
            IEnumerable<RecruitmentInterviewScoreDto> scores)
        {
            var existingScores = GetInterviewScoresForSession(idRecruitmentInterviewSession);
            foreach (var score in existingScores)
            {
                if (!_repository.Delete<RecruitmentInterviewScoreDto>(score.IdRecruitmentInterviewScore))
                    return false;
            }

            foreach (var score in scores ?? Enumerable.Empty<RecruitmentInterviewScoreDto>())
            {
                if (score.IdRecruitmentScorecardCriterion == Guid.Empty) continue;
                score.IdRecruitmentInterviewScore = score.IdRecruitmentInterviewScore == Guid.Empty
                    ? Guid.NewGuid()
                    : score.IdRecruitmentInterviewScore;
                score.IdRecruitmentInterviewSession = idRecruitmentInterviewSession;
                score.IdRecruitmentCandidate = idRecruitmentCandidate;
                score.CreatedAt = DateTime.Now;
                score.UpdatedAt = DateTime.Now;
                if (!_repository.Insert(score)) return false;
            }

            return true;
        }

        /// <summary>
        /// Summarises the candidate's interviews. The latest scheduled session sets the flag, the
        /// date and the status. The latest completed session, by completion time or its schedule
        /// when that is missing, overwrites the status and supplies the score. When both exist, the
        /// status reads "Completed" while the date stays that of the scheduled session. No sessions
        /// gives an empty summary.
        /// </summary>
        public CandidateInterviewSummaryViewModel GetCandidateInterviewSummary(Guid idRecruitmentCandidate)
        {
            var summary = new CandidateInterviewSummaryViewModel();
            if (idRecruitmentCandidate == Guid.Empty) return summary;

            var sessions = GetInterviewSessions(idRecruitmentCandidate);
            if (sessions.Count == 0) return summary;

            var latestScheduled = sessions
                .Where(s => s.Status == RecruitmentInterviewSessionStatus.Scheduled)
                .OrderByDescending(s => s.ScheduledAt)
                .FirstOrDefault();

            if (latestScheduled != null)
            {
                summary.HasScheduledInterview = true;
                summary.LatestScheduledAt = latestScheduled.ScheduledAt;
                summary.LatestInterviewSessionStatus = latestScheduled.Status.ToString();
            }

            var latestCompleted = sessions
                .Where(s => s.Status == RecruitmentInterviewSessionStatus.Completed)
                .OrderByDescending(s => s.CompletedAt ?? s.ScheduledAt)
                .FirstOrDefault();

            if (latestCompleted != null)
            {
                summary.LatestInterviewScore = latestCompleted.WeightedScore;
                summary.LatestInterviewSessionStatus = latestCompleted.Status.ToString();
                summary.LatestScheduledAt ??= latestCompleted.ScheduledAt;
            }

            return summary;
        }

        /// <summary>
        /// Returns the candidate's live score rows across all of their sessions.
        /// </summary>
        public List<RecruitmentInterviewScoreDto> GetInterviewScores(Guid idRecruitmentCandidate)
        {
            if (idRecruitmentCandidate == Guid.Empty) return new List<RecruitmentInterviewScoreDto>();
            return _repository
                .GetByColumn<RecruitmentInterviewScoreDto>(idRecruitmentCandidate, "IdRecruitmentCandidate")
                .Where(s => !s.DeletedAt.HasValue)
                .ToList();
        }

        /// <summary>
        /// Resolves an optional id to a name. A null or empty id returns null without calling the
        /// resolver.
        /// </summary>
        internal static string? nv(Guid? id, Func<Guid, string?> resolve)
            => id.HasValue && id.Value != Guid.Empty ? resolve(id.Value) : null;
    }
}
