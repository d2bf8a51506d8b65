/*
 * Declares the onboarding data-access contract. It covers reading task templates, cases, case
 * tasks, case documents, the active welcome page and welcome access, as well as saving or deleting
 * templates and access records. It also builds the onboarding and offboarding dashboard sections
 * from one shared filter type. Every write method returns bool.
 */
using System;
using System.Collections.Generic;
using track.application.Models;
using track.application.ViewModels;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Interfaces
{
    public interface IOnboardingRepository
    {
        List<OnboardingTaskTemplateDto> GetTaskTemplates(OnboardingCaseType caseType);
        /// <summary>
        /// idCareerFunction is nullable, so active templates for a case type can be requested
        /// without a career function.
        /// </summary>
        List<OnboardingTaskTemplateDto> GetActiveTaskTemplatesForCase(OnboardingCaseType caseType, Guid? idCareerFunction);
        /// <summary>
        /// Returns a read-only map from one Guid to a list of Guids for the given case type.
        /// </summary>
        IReadOnlyDictionary<Guid, List<Guid>> GetTaskTemplateCareerFunctionIds(OnboardingCaseType caseType);
        OnboardingCaseDto GetCase(Guid idOnboardingCase);
        OnboardingCaseDto GetOnboardingCaseByRecruitmentCandidate(Guid idRecruitmentCandidate);
        List<OnboardingCaseDto> GetCases(OnboardingCaseType caseType);
        List<OnboardingCaseTaskDto> GetCaseTasks(Guid idOnboardingCase);
        List<OnboardingCaseDocumentDto> GetCaseDocuments(Guid idOnboardingCase);
        OnboardingWelcomePageDto GetActiveWelcomePage();
        /// <summary>
        /// The lookup takes a hash string, not a raw token, so callers must hash the token before
        /// calling.
        /// </summary>
        OnboardingWelcomeAccessDto FindWelcomeAccessByTokenHash(string tokenHash);
        /// <summary>
        /// The case and its templates go in one call, so a single bool reports the outcome for
        /// both.
        /// </summary>
        bool CreateCaseWithTasks(OnboardingCaseDto onboardingCase, IEnumerable<OnboardingTaskTemplateDto> templates);
        /// <summary>
        /// careerFunctionIds defaults to null, so a template can be saved without passing any
        /// career function ids.
        /// </summary>
        bool SaveTaskTemplate(OnboardingTaskTemplateDto template, IEnumerable<Guid> careerFunctionIds = null);
        bool DeleteTaskTemplate(Guid idOnboardingTaskTemplate);
        bool SaveWelcomeAccess(OnboardingWelcomeAccessDto access);
        bool InvalidateWelcomeAccessForCase(Guid idOnboardingCase);
        OnboardingDashboardSectionViewModel GetOnboardingDashboardData(RecruitmentOnboardingDashboardFilter filter);
        OffboardingDashboardSectionViewModel GetOffboardingDashboardData(RecruitmentOnboardingDashboardFilter filter);
    }
}
