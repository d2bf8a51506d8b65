/*
 * Stores and reads onboarding and offboarding data through a shared generic repository: cases and
 * their tasks and documents, task templates with their career-function links, the welcome page and
 * welcome-access rows. Queries go to the store by column or filter, and the results are then
 * filtered, ordered and grouped in memory with LINQ. Template writes first hand the sibling
 * templates of the same case type to the order calculator, write any changed sort orders, and only
 * then insert or update the template itself. The dashboard builders load every case of one type
 * together with its tasks, departments and employees, then compute current-period KPIs,
 * previous-period trend deltas, chart slices and table rows from those lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.domain.Enums;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels;

namespace track.infrastructure.data.Repositories
{
	public class OnboardingRepository : IOnboardingRepository
    {
        /// <summary>
        /// Every read and write in this class goes through this one store; it is the class's only
        /// state, so each method reloads what it needs.
        /// </summary>
        private readonly GenericRepository _repository;

        public OnboardingRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns every template of the case type, including inactive and soft-deleted ones,
        /// ordered by SortOrder and then by name ignoring case. The enum is passed to the filter as
        /// its byte value.
        /// </summary>
        public List<OnboardingTaskTemplateDto> GetTaskTemplates(OnboardingCaseType caseType)
        {
            return _repository.GetByFilter<OnboardingTaskTemplateDto>(
                    CrudFilter.Equal("CaseType", (byte)caseType)
                )
                .OrderBy(template => template.SortOrder)
                .ThenBy(template => template.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Narrows the case type's templates to active, non-deleted ones, then keeps only those
        /// that the applicability rule accepts for the given career function. A null career
        /// function id is passed on to that rule unchanged.
        /// </summary>
        public List<OnboardingTaskTemplateDto> GetActiveTaskTemplatesForCase(
            OnboardingCaseType caseType,
            Guid? idCareerFunction)
        {
            var templates = GetTaskTemplates(caseType)
                .Where(template => template.IsActive && !template.DeletedAt.HasValue)
                .ToList();

            // Returning early skips loading the career-function link rows when there is nothing to
            // filter.
            if (templates.Count == 0)
            {
                return templates;
            }

            var careerFunctionIdsByTemplate = GetTaskTemplateCareerFunctionIds(caseType);
            return templates
                .Where(template =>
                {
                    // A template with no link rows is absent from the dictionary, so TryGetValue
                    // leaves the list null and null is what the applicability rule receives for
                    // it.
                    careerFunctionIdsByTemplate.TryGetValue(
                        template.IdOnboardingTaskTemplate,
                        out var templateCareerFunctionIds);
                    return track.application.Logic.OnboardingTaskTemplateApplicability.AppliesToCase(
                        templateCareerFunctionIds,
                        idCareerFunction);
                })
                .ToList();
        }

        /// <summary>
        /// Builds a map from template id to the distinct career-function ids linked to it, covering
        /// the non-deleted templates of the case type, active or not. Templates without links have
        /// no key, and rows whose career-function id is Guid.Empty are dropped.
        /// </summary>
        public IReadOnlyDictionary<Guid, List<Guid>> GetTaskTemplateCareerFunctionIds(OnboardingCaseType caseType)
        {
            var templateIds = new HashSet<Guid>(
                GetTaskTemplates(caseType)
                    .Where(template => !template.DeletedAt.HasValue)
                    .Select(template => template.IdOnboardingTaskTemplate));

            if (templateIds.Count == 0)
            {
                return new Dictionary<Guid, List<Guid>>();
            }

            // All link rows are loaded and matched against the template id set in memory; the
            // early return above means an empty type never pays for this load.
            return _repository.GetAll<OnboardingTaskTemplateCareerFunctionDto>()
                .Where(row => templateIds.Contains(row.IdOnboardingTaskTemplate) &&
                    row.IdCareerFunction != Guid.Empty)
                .GroupBy(row => row.IdOnboardingTaskTemplate)
                .ToDictionary(
                    group => group.Key,
                    group => group.Select(row => row.IdCareerFunction).Distinct().ToList());
        }

        /// <summary>
        /// An empty id returns null without querying the store.
        /// </summary>
        public OnboardingCaseDto GetCase(Guid idOnboardingCase)
        {
            return idOnboardingCase == Guid.Empty
                ? null
                : _repository.Get<OnboardingCaseDto>(idOnboardingCase);
        }

        /// <summary>
        /// Finds the newest non-deleted case of type Onboarding for the candidate. Descending order
        /// on a nullable CreatedAt puts cases with no CreatedAt last, so a dated case always wins
        /// over an undated one. An empty id returns null.
        /// </summary>
        public OnboardingCaseDto GetOnboardingCaseByRecruitmentCandidate(Guid idRecruitmentCandidate)
        {
            if (idRecruitmentCandidate == Guid.Empty)
            {
                return null;
            }

            return _repository.GetByColumn<OnboardingCaseDto>(
                    idRecruitmentCandidate,
                    "IdRecruitmentCandidate"
                )
                .Where(onboardingCase => !onboardingCase.DeletedAt.HasValue && onboardingCase.CaseType == OnboardingCaseType.Onboarding)
                .OrderByDescending(onboardingCase => onboardingCase.CreatedAt)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns all cases of the type, newest first; nothing here filters on DeletedAt or
        /// Status, so the dashboard code receives the full list.
        /// </summary>
        public List<OnboardingCaseDto> GetCases(OnboardingCaseType caseType)
        {
            return _repository.GetByFilter<OnboardingCaseDto>(
                    CrudFilter.Equal("CaseType", (byte)caseType)
                )
                .OrderByDescending(onboardingCase => onboardingCase.CreatedAt)
                .ToList();
        }

        /// <summary>
        /// Returns a case's tasks ordered by SortOrder and then title ignoring case; an empty id
        /// yields a new empty list instead of a query.
        /// </summary>
        public List<OnboardingCaseTaskDto> GetCaseTasks(Guid idOnboardingCase)
        {
            return idOnboardingCase == Guid.Empty
                ? new List<OnboardingCaseTaskDto>()
                : _repository.GetByColumn<OnboardingCaseTaskDto>(idOnboardingCase, "IdOnboardingCase")
                    .OrderBy(task => task.SortOrder)
                    .ThenBy(task => task.Title, StringComparer.OrdinalIgnoreCase)
                    .ToList();
        }

        /// <summary>
        /// Same empty-id shortcut as GetCaseTasks; documents come back newest first.
        /// </summary>
        public List<OnboardingCaseDocumentDto> GetCaseDocuments(Guid idOnboardingCase)
        {
            return idOnboardingCase == Guid.Empty
                ? new List<OnboardingCaseDocumentDto>()
                : _repository.GetByColumn<OnboardingCaseDocumentDto>(idOnboardingCase, "IdOnboardingCase")
                    .OrderByDescending(document => document.CreatedAt)
                    .ToList();
        }

        /// <summary>
        /// When several pages are active, the most recently touched one wins: UpdatedAt is used
        /// when set, otherwise CreatedAt, and a page with neither sorts last.
        /// </summary>
        public OnboardingWelcomePageDto GetActiveWelcomePage()
        {
            return _repository.GetByFilter<OnboardingWelcomePageDto>(
                    CrudFilter.Equal("IsActive", true)
                )
                .OrderByDescending(page => page.UpdatedAt ?? page.CreatedAt)
                .FirstOrDefault();
        }

        /// <summary>
        /// Null, empty or whitespace hashes return null before any query; otherwise the newest row
        /// with that exact hash is returned.
        /// </summary>
        public OnboardingWelcomeAccessDto FindWelcomeAccessByTokenHash(string tokenHash)
        {
            if (string.IsNullOrWhiteSpace(tokenHash))
            {
                return null;
            }

            return _repository.GetByFilter<OnboardingWelcomeAccessDto>(
                    CrudFilter.Equal("TokenHash", tokenHash)
                )
                .OrderByDescending(row => row.CreatedAt)
                .FirstOrDefault();
        }

        /// <summary>
        /// Inserts the case and then one task per template, copying name, description, sort order
        /// and department from the template. Returns false as soon as any insert fails; true means
        /// the case and every task were accepted.
        /// </summary>
        public bool CreateCaseWithTasks(OnboardingCaseDto onboardingCase, IEnumerable<OnboardingTaskTemplateDto> templates)
        {
            // The id must exist before the loop because every task row stores it as
            // IdOnboardingCase.
            if (onboardingCase.IdOnboardingCase == Guid.Empty)
            {
                onboardingCase.IdOnboardingCase = Guid.NewGuid();
            }

            // Both timestamps are overwritten on every call, so any values the caller set are
            // discarded.
            onboardingCase.CreatedAt = DateTime.Now;
            onboardingCase.UpdatedAt = DateTime.Now;

            if (!_repository.Insert(onboardingCase))
            {
                return false;
            }

            // A null template list is treated as empty, which creates the case with no tasks.
            foreach (var template in templates ?? Enumerable.Empty<OnboardingTaskTemplateDto>())
            {
                var caseTask = new OnboardingCaseTaskDto
                {
                    IdOnboardingCaseTask = Guid.NewGuid(),
                    IdOnboardingCase = onboardingCase.IdOnboardingCase,
                    IdOnboardingTaskTemplate = template.IdOnboardingTaskTemplate,
                    Title = template.Name,
                    Description = template.Description ?? string.Empty,
                    SortOrder = template.SortOrder,
                    IdDepartment = template.IdDepartment,
                    CreatedAt = DateTime.Now
                };

                if (!_repository.Insert(caseTask))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts when the template has no id and updates otherwise. The sort position is resolved
        /// against the non-deleted templates of the same case type, and siblings are renumbered
        /// before the template row is written.
        /// </summary>
        public bool SaveTaskTemplate(
            OnboardingTaskTemplateDto template,
            IEnumerable<Guid> careerFunctionIds = null)
        {
            if (template == null)
            {
                return false;
            }

            // Includes inactive templates, so they keep holding sort positions; soft-deleted ones
            // are left out of the count and the shifting.
            var all = GetTaskTemplates(template.CaseType)
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();

            var isNew = template.IdOnboardingTaskTemplate == Guid.Empty;
            var now = DateTime.Now;

            if (isNew)
            {
                template.IdOnboardingTaskTemplate = Guid.NewGuid();
                // A caller-supplied CreatedAt is kept; only a missing one is set to now.
                template.CreatedAt = template.CreatedAt ?? now;
                var insertOrder = track.application.Logic.OnboardingTaskTemplateOrderCalculator.ResolveInsertOrder(
                    template.SortOrder,
                    all.Count);
                // Existing siblings get their shifted orders written first, and the new row is
                // inserted afterwards with insertOrder, so the new row is never among the shifted
                // rows.
                ApplySortOrderUpdates(
                    all,
                    track.application.Logic.OnboardingTaskTemplateOrderCalculator.GetShiftUpdatesForInsert(all, insertOrder),
                    now);
                template.SortOrder = insertOrder;
                template.UpdatedAt = now;

                if (!_repository.Insert(template))
                {
                    return false;
                }

                // A null careerFunctionIds leaves the links untouched, while an empty sequence is
                // passed on and soft-deletes every active link of the template.
                return careerFunctionIds == null ||
                    ReplaceTaskTemplateCareerFunctions(template.IdOnboardingTaskTemplate, careerFunctionIds);
            }

            // The lookup runs against the list for the incoming CaseType, so an update whose
            // CaseType differs from the stored one finds no row and returns false.
            var currentTemplate = all.FirstOrDefault(row => row.IdOnboardingTaskTemplate == template.IdOnboardingTaskTemplate);
            if (currentTemplate == null)
            {
                return false;
            }

            // The old position comes from the stored row, not from the incoming template, whose
            // SortOrder holds the requested new position.
            var oldOrder = currentTemplate.SortOrder;
            var newOrder = track.application.Logic.OnboardingTaskTemplateOrderCalculator.ResolveMoveOrder(
                template.SortOrder,
                all.Count);
            ApplySortOrderUpdates(
                all,
                track.application.Logic.OnboardingTaskTemplateOrderCalculator.GetShiftUpdatesForMove(
                    all,
                    template.IdOnboardingTaskTemplate,
                    oldOrder,
                    newOrder),
                now);
            template.SortOrder = newOrder;
            template.UpdatedAt = now;

            if (!_repository.Update(template))
            {
                return false;
            }

            return careerFunctionIds == null ||
                ReplaceTaskTemplateCareerFunctions(template.IdOnboardingTaskTemplate, careerFunctionIds);
        }

        /// <summary>
        /// Returns false for an empty id, an unknown template or one already soft-deleted. After
        /// the template delete succeeds, its career-function links are soft-deleted and the
        /// remaining siblings are renumbered; those later writes do not change the returned value.
        /// </summary>
        public bool DeleteTaskTemplate(Guid idOnboardingTaskTemplate)
        {
            if (idOnboardingTaskTemplate == Guid.Empty)
            {
                return false;
            }

            var template = _repository.Get<OnboardingTaskTemplateDto>(idOnboardingTaskTemplate);
            if (template == null || template.DeletedAt.HasValue)
            {
                return false;
            }

            // The sibling list and removedOrder are captured before the delete so they reflect the
            // state the removal is measured against.
            var all = GetTaskTemplates(template.CaseType)
                .Where(row => !row.DeletedAt.HasValue)
                .ToList();
            var removedOrder = template.SortOrder;
            var now = DateTime.Now;

            if (!_repository.Delete<OnboardingTaskTemplateDto>(idOnboardingTaskTemplate))
            {
                return false;
            }

            SoftDeleteTaskTemplateCareerFunctions(idOnboardingTaskTemplate, now);

            // The removed template is dropped from the list so the delete shift is computed only
            // over the rows that stay.
            var remaining = all.Where(row => row.IdOnboardingTaskTemplate != idOnboardingTaskTemplate).ToList();
            ApplySortOrderUpdates(
                remaining,
                track.application.Logic.OnboardingTaskTemplateOrderCalculator.GetShiftUpdatesForDelete(remaining, removedOrder),
                now);

            return true;
        }

        /// <summary>
        /// Makes the template's active links match the requested set: active rows not requested are
        /// soft-deleted, requested ids without an active row get a new row. Returns false at the
        /// first failed write.
        /// </summary>
        private bool ReplaceTaskTemplateCareerFunctions(
            Guid idOnboardingTaskTemplate,
            IEnumerable<Guid> careerFunctionIds)
        {
            // The HashSet collapses duplicate requests, and Guid.Empty ids are discarded, matching
            // how GetTaskTemplateCareerFunctionIds ignores them.
            var requestedIds = new HashSet<Guid>(
                (careerFunctionIds ?? Enumerable.Empty<Guid>()).Where(id => id != Guid.Empty));

            var rows = _repository.GetByColumn<OnboardingTaskTemplateCareerFunctionDto>(
                    idOnboardingTaskTemplate,
                    "IdOnboardingTaskTemplate")
                .ToList();
            var now = DateTime.Now;
            var existingActiveIds = new HashSet<Guid>();

            // Every row for the template is read, soft-deleted ones included. Soft-deleted rows
            // are left as they are, so an id requested again gets a new row.
            foreach (var row in rows)
            {
                if (row.DeletedAt.HasValue)
                {
                    continue;
                }

                // An active row already matching a request is kept as is and remembered so no
                // duplicate is inserted below.
                if (requestedIds.Contains(row.IdCareerFunction))
                {
                    existingActiveIds.Add(row.IdCareerFunction);
                    continue;
                }

                row.DeletedAt = now;
                row.UpdatedAt = now;
                if (!_repository.Update(row))
                {
                    return false;
                }
            }

            // Example: active links {A, B} and a request of {B, C} soft-delete A, keep B and
            // insert one row for C.
            foreach (var idCareerFunction in requestedIds.Where(id => !existingActiveIds.Contains(id)))
            {
                if (!_repository.Insert(new OnboardingTaskTemplateCareerFunctionDto
                {
                    IdOnboardingTaskTemplateCareerFunction = Guid.NewGuid(),
                    IdOnboardingTaskTemplate = idOnboardingTaskTemplate,
                    IdCareerFunction = idCareerFunction,
                    CreatedAt = now,
                    UpdatedAt = now
                }))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Marks every link row of the template deleted, already deleted ones included, with the
        /// given timestamp. Update results are not checked.
        /// </summary>
        private void SoftDeleteTaskTemplateCareerFunctions(Guid idOnboardingTaskTemplate, DateTime deletedAt)
        {
            var rows = _repository.GetByColumn<OnboardingTaskTemplateCareerFunctionDto>(
                idOnboardingTaskTemplate,
                "IdOnboardingTaskTemplate");
            foreach (var row in rows)
            {
                row.DeletedAt = deletedAt;
                row.UpdatedAt = deletedAt;
                _repository.Update(row);
            }
        }

        /// <summary>
        /// Applies calculated sort orders to rows in the given list and writes each changed row.
        /// Because the in-memory rows are changed too, later code holding the same list sees the
        /// new orders.
        /// </summary>
        private void ApplySortOrderUpdates(
            IReadOnlyList<OnboardingTaskTemplateDto> templates,
            IEnumerable<(Guid IdOnboardingTaskTemplate, int SortOrder)> updates,
            DateTime updatedAt)
        {
            foreach (var update in updates)
            {
                var row = templates.FirstOrDefault(template => template.IdOnboardingTaskTemplate == update.IdOnboardingTaskTemplate);
                // Updates for ids not in the list are ignored, and rows already at the target
                // order are not rewritten.
                if (row == null || row.SortOrder == update.SortOrder)
                {
                    continue;
                }

                row.SortOrder = update.SortOrder;
                row.UpdatedAt = updatedAt;
                _repository.Update(row);
            }
        }

        /// <summary>
        /// Upserts the access row: an empty id gets a new id and is inserted, a non-empty id not
        /// found in the store is inserted under that id, and an existing one is updated. CreatedAt
        /// is kept when already set; UpdatedAt is always now.
        /// </summary>
        public bool SaveWelcomeAccess(OnboardingWelcomeAccessDto access)
        {
            if (access == null)
            {
                return false;
            }

            access.CreatedAt = access.CreatedAt ?? DateTime.Now;
            access.UpdatedAt = DateTime.Now;

            // The store lookup only runs for a non-empty id, because the || stops at the first
            // true operand.
            if (access.IdOnboardingWelcomeAccess == Guid.Empty || _repository.Get<OnboardingWelcomeAccessDto>(access.IdOnboardingWelcomeAccess) == null)
            {
                if (access.IdOnboardingWelcomeAccess == Guid.Empty)
                {
                    access.IdOnboardingWelcomeAccess = Guid.NewGuid();
                }

                return _repository.Insert(access);
            }

            return _repository.Update(access);
        }

        /// <summary>
        /// Soft-deletes every not-yet-deleted access row of the case. Returns false for an empty id
        /// or at the first failed update, and true when there were no rows to change.
        /// </summary>
        public bool InvalidateWelcomeAccessForCase(Guid idOnboardingCase)
        {
            if (idOnboardingCase == Guid.Empty)
            {
                return false;
            }

            var rows = _repository.GetByColumn<OnboardingWelcomeAccessDto>(
                idOnboardingCase,
                "IdOnboardingCase");
            var now = DateTime.Now;

            foreach (var row in rows.Where(row => !row.DeletedAt.HasValue))
            {
                row.DeletedAt = now;
                row.UpdatedAt = now;
                if (!_repository.Update(row))
                {
                    return false;
                }
            }

            return true;
        }

        public OnboardingDashboardSectionViewModel GetOnboardingDashboardData(RecruitmentOnboardingDashboardFilter filter)
        {
            return BuildOnboardingSection(filter, OnboardingCaseType.Onboarding);
        }

        public OffboardingDashboardSectionViewModel GetOffboardingDashboardData(RecruitmentOnboardingDashboardFilter filter)
        {
            return BuildOffboardingSection(filter);
        }

        /// <summary>
        /// Computes onboarding KPIs for the filter period, the same KPIs for the equally long
        /// period just before it, and the chart and table data, all from in-memory lists loaded
        /// once at the start.
        /// </summary>
        private OnboardingDashboardSectionViewModel BuildOnboardingSection(
            RecruitmentOnboardingDashboardFilter filter,
            OnboardingCaseType caseType)
        {
            var periodStart = filter.PeriodStart.Date;
            var periodEnd = filter.PeriodEnd.Date;
            // Filter bounds are reduced to dates first, so every period check below compares whole
            // days.
            var (previousPeriodStart, previousPeriodEnd) = GetPreviousPeriod(periodStart, periodEnd);
            var today = DateTime.Today;
            var cases = GetCases(caseType);
            var departments = _repository.GetAll<DepartmentDto>()
                .ToDictionary(department => department.IdDepartment, department => department.Name ?? string.Empty);
            var employees = _repository.GetAll<EmployeeDto>()
                .ToDictionary(employee => employee.IdEmployees);
            // Every case of the type gets an entry, possibly an empty list, so the indexer lookups
            // below on any subset of cases never miss; this costs one task query per case.
            var tasksByCase = cases.ToDictionary(
                onboardingCase => onboardingCase.IdOnboardingCase,
                onboardingCase => GetCaseTasks(onboardingCase.IdOnboardingCase));

            // Cases with no CreatedAt fall outside every period, because IsDateInPeriod returns
            // false for null.
            var newCases = cases
                .Where(onboardingCase => IsDateInPeriod(onboardingCase.CreatedAt, periodStart, periodEnd))
                .ToList();
            var previousNewCases = cases
                .Where(onboardingCase => IsDateInPeriod(onboardingCase.CreatedAt, previousPeriodStart, previousPeriodEnd))
                .ToList();
            var completedInPeriod = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.Completed &&
                    IsDateInPeriod(onboardingCase.CompletedAt, periodStart, periodEnd))
                .ToList();
            var previousCompletedInPeriod = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.Completed &&
                    IsDateInPeriod(onboardingCase.CompletedAt, previousPeriodStart, previousPeriodEnd))
                .ToList();
            var activeCases = cases
                .Where(onboardingCase => onboardingCase.Status != OnboardingCaseStatus.Cancelled)
                .ToList();
            // Pending tasks are counted over all non-cancelled cases regardless of the period,
            // completed cases included if they still have unfinished tasks.
            var pendingTasksCount = activeCases.Sum(
                onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));
            // This counts unfinished tasks, not cases: a case counts when IsCaseDelayed is true,
            // and then each of its unfinished tasks is added.
            var delayedTasksCount = activeCases
                .Where(onboardingCase => IsCaseDelayed(onboardingCase, today))
                .Sum(onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));
            // The previous snapshot keeps non-cancelled cases created by the end of the previous
            // period; a missing CreatedAt counts as today. Both snapshots count tasks from the
            // same task lists loaded now.
            var previousActiveCases = cases
                .Where(onboardingCase => onboardingCase.Status != OnboardingCaseStatus.Cancelled &&
                    (onboardingCase.CreatedAt?.Date ?? today) <= previousPeriodEnd)
                .ToList();
            var previousPendingTasksCount = previousActiveCases.Sum(
                onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));
            var previousDelayedTasksCount = previousActiveCases
                .Where(onboardingCase => IsCaseDelayed(onboardingCase, previousPeriodEnd))
                .Sum(onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));

            // Cases whose duration cannot be computed are dropped rather than counted as zero.
            var completionDurations = completedInPeriod
                .Select(onboardingCase => ComputeCaseDurationDays(onboardingCase))
                .Where(days => days.HasValue)
                .Select(days => days.Value)
                .ToList();
            var previousCompletionDurations = previousCompletedInPeriod
                .Select(onboardingCase => ComputeCaseDurationDays(onboardingCase))
                .Where(days => days.HasValue)
                .Select(days => days.Value)
                .ToList();

            // The rate's denominator counts cases created in the period that are neither
            // NotStarted nor Cancelled.
            var caseCountInPeriod = cases.Count(onboardingCase =>
                onboardingCase.Status != OnboardingCaseStatus.NotStarted &&
                onboardingCase.Status != OnboardingCaseStatus.Cancelled &&
                IsDateInPeriod(onboardingCase.CreatedAt, periodStart, periodEnd));
            // Example: 3 cases completed in the period over 8 eligible cases gives 37.5. The
            // numerator selects by CompletedAt and the denominator by CreatedAt, so the result is
            // not capped at 100. Decimal Math.Round rounds midpoints to even, so 12.25 becomes
            // 12.2. No eligible cases gives null.
            var completionRatePercent = caseCountInPeriod <= 0
                ? (decimal?)null
                : Math.Round(completedInPeriod.Count / (decimal)caseCountInPeriod * 100m, 1);

            var previousCaseCount = cases.Count(onboardingCase =>
                onboardingCase.Status != OnboardingCaseStatus.NotStarted &&
                onboardingCase.Status != OnboardingCaseStatus.Cancelled &&
                IsDateInPeriod(onboardingCase.CreatedAt, previousPeriodStart, previousPeriodEnd));
            var previousCompletionRatePercent = previousCaseCount <= 0
                ? (decimal?)null
                : Math.Round(previousCompletedInPeriod.Count / (decimal)previousCaseCount * 100m, 1);

            // Cases shown in the charts and table: not cancelled, and either created on or after
            // the period start with no upper bound (a missing CreatedAt counts as today), in
            // progress, or completed within the period.
            var period = cases
                .Where(onboardingCase =>
                    onboardingCase.Status != OnboardingCaseStatus.Cancelled &&
                    (
                        (onboardingCase.CreatedAt ?? today).Date >= periodStart ||
                        onboardingCase.Status == OnboardingCaseStatus.InProgress ||
                        IsDateInPeriod(onboardingCase.CompletedAt, periodStart, periodEnd)
                    ))
                .ToList();

            var statusSlices = BuildStatusSlices(period, today);
            var taskStackedRows = BuildTaskStackedRows(period, tasksByCase);
            // Descending on a bool puts Delayed rows first; rows within each group are sorted by
            // name ignoring case.
            var caseRows = period
                .Select(onboardingCase => BuildOnboardingCaseRow(onboardingCase, tasksByCase, departments, employees, today))
                .OrderByDescending(row => row.DisplayStatus == OnboardingCaseDisplayStatus.Delayed)
                .ThenBy(row => row.PersonName, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Each trend delta is the current figure minus the previous one; the average and rate
            // deltas are null unless both periods have a value.
            var section = new OnboardingDashboardSectionViewModel
            {
                Kpis = new OnboardingDashboardKpiViewModel
                {
                    NewEmployeesCount = newCases.Count,
                    CompletedInPeriodCount = completedInPeriod.Count,
                    PendingTasksCount = pendingTasksCount,
                    DelayedTasksCount = delayedTasksCount,
                    AverageOnboardingDays = completionDurations.Count == 0
                        ? (decimal?)null
                        : Math.Round(completionDurations.Average(), 1),
                    CompletionRatePercent = completionRatePercent,
                    NewEmployeesTrendDelta = newCases.Count - previousNewCases.Count,
                    CompletedInPeriodTrendDelta = completedInPeriod.Count - previousCompletedInPeriod.Count,
                    PendingTasksTrendDelta = pendingTasksCount - previousPendingTasksCount,
                    DelayedTasksTrendDelta = delayedTasksCount - previousDelayedTasksCount,
                    AverageOnboardingDaysTrendDelta = ComputeAverageDelta(completionDurations, previousCompletionDurations),
                    CompletionRateTrendDelta = completionRatePercent.HasValue && previousCompletionRatePercent.HasValue
                        ? completionRatePercent.Value - previousCompletionRatePercent.Value
                        : (decimal?)null
                },
                StatusSlices = statusSlices,
                TaskStackedRows = taskStackedRows,
                CaseRows = caseRows
            };

            return section;
        }

        /// <summary>
        /// Offboarding counterpart of BuildOnboardingSection over cases of type Offboarding, adding
        /// department and profile bar charts and leaving out the status slices, task rows and
        /// completion rate.
        /// </summary>
        private OffboardingDashboardSectionViewModel BuildOffboardingSection(
            RecruitmentOnboardingDashboardFilter filter)
        {
            var periodStart = filter.PeriodStart.Date;
            var periodEnd = filter.PeriodEnd.Date;
            var (previousPeriodStart, previousPeriodEnd) = GetPreviousPeriod(periodStart, periodEnd);
            var today = DateTime.Today;
            const OnboardingCaseType caseType = OnboardingCaseType.Offboarding;

            var cases = GetCases(caseType);
            var departments = _repository.GetAll<DepartmentDto>()
                .ToDictionary(department => department.IdDepartment, department => department.Name ?? string.Empty);
            var profiles = _repository.GetAll<ProfileDto>()
                .ToDictionary(profile => profile.IdProfile, profile => profile.Name ?? string.Empty);
            var employees = _repository.GetAll<EmployeeDto>()
                .ToDictionary(employee => employee.IdEmployees);
            var tasksByCase = cases.ToDictionary(
                onboardingCase => onboardingCase.IdOnboardingCase,
                onboardingCase => GetCaseTasks(onboardingCase.IdOnboardingCase));

            var completedInPeriod = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.Completed &&
                    IsDateInPeriod(onboardingCase.CompletedAt, periodStart, periodEnd))
                .ToList();
            var previousCompletedInPeriod = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.Completed &&
                    IsDateInPeriod(onboardingCase.CompletedAt, previousPeriodStart, previousPeriodEnd))
                .ToList();

            // Counts every case currently in progress, with no period limit.
            var inProgressCases = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.InProgress)
                .ToList();
            // The previous in-progress figure uses today's status, keeping cases created by the
            // end of the previous period.
            var previousInProgressCases = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.InProgress &&
                    (onboardingCase.CreatedAt?.Date ?? today) <= previousPeriodEnd)
                .ToList();
            var completedCases = cases
                .Where(onboardingCase => onboardingCase.Status == OnboardingCaseStatus.Completed)
                .ToList();

            var activeExits = cases
                .Where(onboardingCase => onboardingCase.Status != OnboardingCaseStatus.Cancelled)
                .ToList();
            var pendingTasksCount = activeExits.Sum(
                onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));
            var delayedTasksCount = activeExits
                .Where(onboardingCase => IsCaseDelayed(onboardingCase, today))
                .Sum(onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));

            var previousActiveExits = cases
                .Where(onboardingCase => onboardingCase.Status != OnboardingCaseStatus.Cancelled &&
                    (onboardingCase.CreatedAt?.Date ?? today) <= previousPeriodEnd)
                .ToList();
            var previousPendingTasksCount = previousActiveExits.Sum(
                onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));
            var previousDelayedTasksCount = previousActiveExits
                .Where(onboardingCase => IsCaseDelayed(onboardingCase, previousPeriodEnd))
                .Sum(onboardingCase => tasksByCase[onboardingCase.IdOnboardingCase].Count(task => !task.IsCompleted));

            var completionDurations = completedInPeriod
                .Select(onboardingCase => ComputeCaseDurationDays(onboardingCase))
                .Where(days => days.HasValue)
                .Select(days => days.Value)
                .ToList();
            var previousCompletionDurations = previousCompletedInPeriod
                .Select(onboardingCase => ComputeCaseDurationDays(onboardingCase))
                .Where(days => days.HasValue)
                .Select(days => days.Value)
                .ToList();

            // Cases shown here: not cancelled, and in progress, completed within the period, or
            // with a deadline inside the period, both ends included.
            var period = cases
                .Where(onboardingCase =>
                    onboardingCase.Status != OnboardingCaseStatus.Cancelled &&
                    (
                        onboardingCase.Status == OnboardingCaseStatus.InProgress ||
                        IsDateInPeriod(onboardingCase.CompletedAt, periodStart, periodEnd) ||
                        (onboardingCase.DeadlineDate.Date >= periodStart && onboardingCase.DeadlineDate.Date <= periodEnd)
                    ))
                .ToList();

            // Bars are grouped by the resolved department id, then labelled; the largest counts
            // come first and ties are sorted by label ignoring case.
            var departmentBars = period
                .GroupBy(onboardingCase => ResolveCaseDepartmentId(onboardingCase, employees))
                .Select(group => new DashboardBarSliceViewModel
                {
                    Label = ResolveDepartmentLabel(group.Key, departments),
                    Count = group.Count()
                })
                .OrderByDescending(slice => slice.Count)
                .ThenBy(slice => slice.Label, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Profile bars use ResolveProfileDisplayLabel, so unresolved or unnamed profiles are
            // labelled with an empty string.
            var functionBars = period
                .GroupBy(onboardingCase => ResolveCaseProfileId(onboardingCase, employees))
                .Select(group => new DashboardBarSliceViewModel
                {
                    Label = ResolveProfileDisplayLabel(group.Key, profiles),
                    Count = group.Count()
                })
                .OrderByDescending(slice => slice.Count)
                .ThenBy(slice => slice.Label, StringComparer.OrdinalIgnoreCase)
                .ToList();

            var caseRows = period
                .Select(onboardingCase => BuildOffboardingCaseRow(onboardingCase, tasksByCase, departments, employees, today))
                .OrderByDescending(row => row.DisplayStatus == OnboardingCaseDisplayStatus.Delayed)
                .ThenBy(row => row.PersonName, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // CompletedTrendDelta counts completed cases finished after the previous period end; a
            // missing CompletedAt counts as today. Example: 10 completed cases, 7 of them finished
            // by the previous end, give a delta of 3.
            var section = new OffboardingDashboardSectionViewModel
            {
                Kpis = new OffboardingDashboardKpiViewModel
                {
                    ExitsInPeriodCount = completedInPeriod.Count,
                    InProgressCount = inProgressCases.Count,
                    CompletedCount = completedCases.Count,
                    PendingTasksCount = pendingTasksCount,
                    DelayedTasksCount = delayedTasksCount,
                    AverageOffboardingDays = completionDurations.Count == 0
                        ? (decimal?)null
                        : Math.Round(completionDurations.Average(), 1),
                    ExitsInPeriodTrendDelta = completedInPeriod.Count - previousCompletedInPeriod.Count,
                    InProgressTrendDelta = inProgressCases.Count - previousInProgressCases.Count,
                    CompletedTrendDelta = completedCases.Count - completedCases.Count(onboardingCase =>
                        (onboardingCase.CompletedAt?.Date ?? today) <= previousPeriodEnd),
                    PendingTasksTrendDelta = pendingTasksCount - previousPendingTasksCount,
                    DelayedTasksTrendDelta = delayedTasksCount - previousDelayedTasksCount,
                    AverageOffboardingDaysTrendDelta = ComputeAverageDelta(completionDurations, previousCompletionDurations)
                },
                DepartmentBars = departmentBars,
                FunctionBars = functionBars,
                CaseRows = caseRows
            };

            return section;
        }

        /// <summary>
        /// Always returns the four slices in a fixed order, each labelled with its enum member
        /// name; statuses with no cases get a count of zero.
        /// </summary>
        private static List<DashboardStatusSliceViewModel> BuildStatusSlices(
            IReadOnlyList<OnboardingCaseDto> cases,
            DateTime today)
        {
            // Each case falls into exactly one display status, so the slice counts add up to the
            // number of cases passed in.
            var grouped = cases
                .GroupBy(onboardingCase => ClassifyCaseDisplayStatus(onboardingCase, today))
                .ToDictionary(group => group.Key, group => group.Count());

            return new List<DashboardStatusSliceViewModel>
            {
                new DashboardStatusSliceViewModel
                {
                    Label = nameof(OnboardingCaseDisplayStatus.NotStarted),
                    Count = GetStatusCount(grouped, OnboardingCaseDisplayStatus.NotStarted),
                    Color = "#7b91c9"
                },
                new DashboardStatusSliceViewModel
                {
                    Label = nameof(OnboardingCaseDisplayStatus.Pending),
                    Count = GetStatusCount(grouped, OnboardingCaseDisplayStatus.Pending),
                    Color = "#ea843e"
                },
                new DashboardStatusSliceViewModel
                {
                    Label = nameof(OnboardingCaseDisplayStatus.Completed),
                    Count = GetStatusCount(grouped, OnboardingCaseDisplayStatus.Completed),
                    Color = "#93c94b"
                },
                new DashboardStatusSliceViewModel
                {
                    Label = nameof(OnboardingCaseDisplayStatus.Delayed),
                    Count = GetStatusCount(grouped, OnboardingCaseDisplayStatus.Delayed),
                    Color = "#e74e34"
                }
            };
        }

        private static int GetStatusCount(
            IReadOnlyDictionary<OnboardingCaseDisplayStatus, int> grouped,
            OnboardingCaseDisplayStatus status)
        {
            return grouped.TryGetValue(status, out var count) ? count : 0;
        }

        /// <summary>
        /// Builds one row per task title across the given cases, counting each task as completed,
        /// in progress or not started, and returns the rows sorted by title ignoring case.
        /// </summary>
        private static List<DashboardTaskStackedRowViewModel> BuildTaskStackedRows(
            IReadOnlyList<OnboardingCaseDto> cases,
            IReadOnlyDictionary<Guid, List<OnboardingCaseTaskDto>> tasksByCase)
        {
            // Titles are merged ignoring case; the row keeps the casing of the first task seen
            // with that title.
            var rowsByTask = new Dictionary<string, DashboardTaskStackedRowViewModel>(StringComparer.OrdinalIgnoreCase);
            foreach (var onboardingCase in cases)
            {
                foreach (var task in tasksByCase[onboardingCase.IdOnboardingCase])
                {
                    if (!rowsByTask.TryGetValue(task.Title, out var row))
                    {
                        row = new DashboardTaskStackedRowViewModel
                        {
                            TaskTitle = task.Title
                        };
                        rowsByTask[task.Title] = row;
                    }

                    // A task marked both completed and started counts only as completed.
                    if (task.IsCompleted)
                    {
                        row.CompletedCount++;
                    }
                    else if (task.IsStarted)
                    {
                        row.InProgressCount++;
                    }
                    else
                    {
                        row.NotStartedCount++;
                    }
                }
            }

            return rowsByTask.Values.OrderBy(row => row.TaskTitle, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Builds one onboarding table row. An unresolved department becomes an empty label, while
        /// the offboarding row uses placeholder labels instead.
        /// </summary>
        private static OnboardingDashboardCaseRowViewModel BuildOnboardingCaseRow(
            OnboardingCaseDto onboardingCase,
            IReadOnlyDictionary<Guid, List<OnboardingCaseTaskDto>> tasksByCase,
            IReadOnlyDictionary<Guid, string> departments,
            IReadOnlyDictionary<Guid, EmployeeDto> employees,
            DateTime today)
        {
            var tasks = tasksByCase[onboardingCase.IdOnboardingCase];
            var totalTasks = tasks.Count;
            var completedTasks = tasks.Count(task => task.IsCompleted);
            // Example: 3 completed tasks of 8 give 37.5; a case with no tasks shows 0 instead of
            // dividing by zero.
            var progressPercent = totalTasks <= 0
                ? 0m
                : Math.Round((decimal)completedTasks / totalTasks * 100m, 1);
            var displayStatus = ClassifyCaseDisplayStatus(onboardingCase, today);
            var departmentId = ResolveCaseDepartmentId(onboardingCase, employees);

            // DelayDays is set only for Delayed rows: a deadline on day 10 viewed on day 14 gives
            // 4. StartDate falls back to CreatedAt when there is no AdmissionDate.
            return new OnboardingDashboardCaseRowViewModel
            {
                IdOnboardingCase = onboardingCase.IdOnboardingCase,
                IdEmployee = onboardingCase.IdEmployee,
                PersonName = ResolveCasePersonName(onboardingCase, employees),
                DepartmentName = ResolveDepartmentDisplayLabel(departmentId, departments),
                StartDate = onboardingCase.AdmissionDate ?? onboardingCase.CreatedAt,
                ProgressPercent = progressPercent,
                DelayDays = displayStatus == OnboardingCaseDisplayStatus.Delayed
                    ? Math.Max(0, (today - onboardingCase.DeadlineDate.Date).Days)
                    : 0,
                DisplayStatus = displayStatus
            };
        }

        /// <summary>
        /// Builds one offboarding table row with unfinished and finished task counts and the
        /// department placeholder labels of ResolveDepartmentLabel.
        /// </summary>
        private static OffboardingDashboardCaseRowViewModel BuildOffboardingCaseRow(
            OnboardingCaseDto onboardingCase,
            IReadOnlyDictionary<Guid, List<OnboardingCaseTaskDto>> tasksByCase,
            IReadOnlyDictionary<Guid, string> departments,
            IReadOnlyDictionary<Guid, EmployeeDto> employees,
            DateTime today)
        {
            var tasks = tasksByCase[onboardingCase.IdOnboardingCase];
            var displayStatus = ClassifyCaseDisplayStatus(onboardingCase, today);
            var departmentId = ResolveCaseDepartmentId(onboardingCase, employees);

            // ExitDate is the completion time once known, otherwise the deadline.
            return new OffboardingDashboardCaseRowViewModel
            {
                IdOnboardingCase = onboardingCase.IdOnboardingCase,
                IdEmployee = onboardingCase.IdEmployee,
                PersonName = ResolveCasePersonName(onboardingCase, employees),
                DepartmentName = ResolveDepartmentLabel(departmentId, departments),
                ExitDate = onboardingCase.CompletedAt ?? onboardingCase.DeadlineDate,
                PendingTasksCount = tasks.Count(task => !task.IsCompleted),
                CompletedTasksCount = tasks.Count(task => task.IsCompleted),
                DisplayStatus = displayStatus
            };
        }

        /// <summary>
        /// Checks run in order: Completed, then NotStarted, then an in-progress case whose deadline
        /// is before today becomes Delayed. Any other status, Cancelled included, yields Pending.
        /// </summary>
        private static OnboardingCaseDisplayStatus ClassifyCaseDisplayStatus(
            OnboardingCaseDto onboardingCase,
            DateTime today)
        {
            if (onboardingCase.Status == OnboardingCaseStatus.Completed)
            {
                return OnboardingCaseDisplayStatus.Completed;
            }

            if (onboardingCase.Status == OnboardingCaseStatus.NotStarted)
            {
                return OnboardingCaseDisplayStatus.NotStarted;
            }

            if (onboardingCase.Status == OnboardingCaseStatus.InProgress && onboardingCase.DeadlineDate.Date < today)
            {
                return OnboardingCaseDisplayStatus.Delayed;
            }

            return OnboardingCaseDisplayStatus.Pending;
        }

        /// <summary>
        /// Unlike ClassifyCaseDisplayStatus, this treats any status except Completed or Cancelled
        /// as delayed once the deadline date is before the reference date, NotStarted included.
        /// </summary>
        private static bool IsCaseDelayed(OnboardingCaseDto onboardingCase, DateTime referenceDate)
        {
            if (onboardingCase.Status == OnboardingCaseStatus.Completed ||
                onboardingCase.Status == OnboardingCaseStatus.Cancelled)
            {
                return false;
            }

            return onboardingCase.DeadlineDate.Date < referenceDate.Date;
        }

        /// <summary>
        /// Counts whole calendar days between the creation date and the completion date: created on
        /// day 3 and completed on day 10 gives 7. A completion before the creation gives 0, and
        /// either date missing gives null.
        /// </summary>
        private static decimal? ComputeCaseDurationDays(OnboardingCaseDto onboardingCase)
        {
            if (!onboardingCase.CompletedAt.HasValue || !onboardingCase.CreatedAt.HasValue)
            {
                return null;
            }

            return (decimal)Math.Max(0, (onboardingCase.CompletedAt.Value.Date - onboardingCase.CreatedAt.Value.Date).TotalDays);
        }

        /// <summary>
        /// The linked employee's name wins when it exists and is not blank; otherwise the name
        /// stored on the case is used, or an empty string.
        /// </summary>
        private static string ResolveCasePersonName(
            OnboardingCaseDto onboardingCase,
            IReadOnlyDictionary<Guid, EmployeeDto> employees)
        {
            if (onboardingCase.IdEmployee.HasValue &&
                onboardingCase.IdEmployee.Value != Guid.Empty &&
                employees.TryGetValue(onboardingCase.IdEmployee.Value, out var employee) &&
                !string.IsNullOrWhiteSpace(employee.Name))
            {
                return employee.Name;
            }

            return onboardingCase.PersonName ?? string.Empty;
        }

        /// <summary>
        /// The case's own non-empty department wins; otherwise the linked employee's department is
        /// used, and null when neither is available.
        /// </summary>
        private static Guid? ResolveCaseDepartmentId(
            OnboardingCaseDto onboardingCase,
            IReadOnlyDictionary<Guid, EmployeeDto> employees)
        {
            if (onboardingCase.IdDepartment.HasValue && onboardingCase.IdDepartment.Value != Guid.Empty)
            {
                return onboardingCase.IdDepartment;
            }

            if (onboardingCase.IdEmployee.HasValue &&
                employees.TryGetValue(onboardingCase.IdEmployee.Value, out var employee))
            {
                return employee.IdDepartment;
            }

            return null;
        }

        /// <summary>
        /// Same precedence as ResolveCaseDepartmentId, applied to the profile.
        /// </summary>
        private static Guid? ResolveCaseProfileId(
            OnboardingCaseDto onboardingCase,
            IReadOnlyDictionary<Guid, EmployeeDto> employees)
        {
            if (onboardingCase.IdProfile.HasValue && onboardingCase.IdProfile.Value != Guid.Empty)
            {
                return onboardingCase.IdProfile;
            }

            if (onboardingCase.IdEmployee.HasValue &&
                employees.TryGetValue(onboardingCase.IdEmployee.Value, out var employee))
            {
                return employee.IdProfile;
            }

            return null;
        }

        /// <summary>
        /// Returns the period of equal length that ends the day before periodStart. Example: days
        /// 10 to 16 span 7 days, so the previous period is days 3 to 9.
        /// </summary>
        private static (DateTime Start, DateTime End) GetPreviousPeriod(DateTime periodStart, DateTime periodEnd)
        {
            var days = (periodEnd - periodStart).Days + 1;
            var previousEnd = periodStart.AddDays(-1);
            var previousStart = previousEnd.AddDays(-(days - 1));
            return (previousStart, previousEnd);
        }

        /// <summary>
        /// Both bounds are inclusive, and the value's time of day is dropped, so the bounds must
        /// already be plain dates.
        /// </summary>
        private static bool IsDateInPeriod(DateTime? value, DateTime periodStart, DateTime periodEnd)
        {
            if (!value.HasValue)
            {
                return false;
            }

            var date = value.Value.Date;
            return date >= periodStart && date <= periodEnd;
        }

        /// <summary>
        /// Returns the department name, or an empty string when the id is missing, empty, unknown
        /// or mapped to a blank name.
        /// </summary>
        private static string ResolveDepartmentDisplayLabel(
            Guid? idDepartment,
            IReadOnlyDictionary<Guid, string> departments)
        {
            if (!idDepartment.HasValue || idDepartment.Value == Guid.Empty)
            {
                return string.Empty;
            }

            return departments.TryGetValue(idDepartment.Value, out var name) && !string.IsNullOrWhiteSpace(name)
                ? name
                : string.Empty;
        }

        /// <summary>
        /// Missing, empty, unknown or blank-named departments get the "__dashboard_other__" label;
        /// the department id from AppIdentifiers gets "__dashboard_no_department__" before the name
        /// lookup runs.
        /// </summary>
        private static string ResolveDepartmentLabel(
            Guid? idDepartment,
            IReadOnlyDictionary<Guid, string> departments)
        {
            if (!idDepartment.HasValue || idDepartment.Value == Guid.Empty)
            {
                return "__dashboard_other__";
            }

            if (idDepartment.Value == track.domain.AppIdentifiers.idDepartment)
            {
                return "__dashboard_no_department__";
            }

            return departments.TryGetValue(idDepartment.Value, out var name) && !string.IsNullOrWhiteSpace(name)
                ? name
                : "__dashboard_other__";
        }

        /// <summary>
        /// Missing, empty, unknown or blank-named profiles, and the profile id from AppIdentifiers,
        /// all give an empty label.
        /// </summary>
        private static string ResolveProfileDisplayLabel(
            Guid? idProfile,
            IReadOnlyDictionary<Guid, string> profiles)
        {
            if (!idProfile.HasValue || idProfile.Value == Guid.Empty || idProfile.Value == track.domain.AppIdentifiers.idProfile)
            {
                return string.Empty;
            }

            return profiles.TryGetValue(idProfile.Value, out var name) && !string.IsNullOrWhiteSpace(name)
                ? name
                : string.Empty;
        }

        /// <summary>
        /// Returns the current average minus the previous average, rounded to one decimal, or null
        /// when either list is empty. Example: current {4, 6} averages 5 and previous {3} averages
        /// 3, giving 2.0.
        /// </summary>
        private static decimal? ComputeAverageDelta(
            IReadOnlyList<decimal> currentValues,
            IReadOnlyList<decimal> previousValues)
        {
            if (currentValues.Count == 0 || previousValues.Count == 0)
            {
                return null;
            }

            return Math.Round(
                currentValues.Average() - previousValues.Average(),
                1);
        }
    }
}
