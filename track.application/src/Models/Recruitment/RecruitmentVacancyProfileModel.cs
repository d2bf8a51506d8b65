/*
 * Carries readable vacancy profile fields used to generate ad copy: title, department, location,
 * contract and seniority names, work model, company text, skill, duty, benefit and education
 * lists, salary range, language and tone.
 */
using System;
using System.Collections.Generic;

namespace track.application.Models.Recruitment
{
    /// <summary>Campos legíveis do perfil de vaga (picklists resolvidos) para geração de copy de anúncio.</summary>
    public sealed class RecruitmentVacancyProfileModel
    {
        public Guid IdRecruitmentVacancy { get; set; }
        public string JobTitle { get; set; } = string.Empty;
        public string DepartmentName { get; set; }
        public string LocationName { get; set; }
        public string ContractTypeName { get; set; }
        public string SeniorityName { get; set; }
        /// <summary>unspecified | remote | hybrid | onsite</summary>
        public string WorkModelCode { get; set; } = "unspecified";
        public string CompanyContext { get; set; }
        /// <summary>Descrição curta da empresa.</summary>
        public string CompanyDescription { get; set; }
        /// <summary>
        /// The lists start empty rather than null, so callers can iterate or add without a null
        /// check unless a null is assigned.
        /// </summary>
        public List<string> RequiredSkills { get; set; } = new();
        public List<string> NiceToHaveSkills { get; set; } = new();
        public List<string> Responsibilities { get; set; } = new();
        public List<string> Benefits { get; set; } = new();
        public List<string> EducationRequirements { get; set; } = new();
        public string SalaryRange { get; set; }
        /// <summary>pt-PT | en-GB</summary>
        public string Language { get; set; } = "pt-PT";
        public string Tone { get; set; }
    }
}
