/*
 * Record with a TableName attribute for RecruitmentVacancy: a job opening with title, company
 * text, language, tone and salary range, links to a career function, city, contract and
 * department, and a status and work model taken from enums.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancy")]
    public class RecruitmentVacancyDto
    {
        [Key]
        public Guid IdRecruitmentVacancy { get; set; }
        public string CompanyContext { get; set; }
        public string CompanyDescription { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdCity { get; set; }
        public Guid IdContract { get; set; }
        public Guid IdDepartment { get; set; }
        public string JobTitle { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// Free text rather than a pair of numbers, so any reading of the range happens outside
        /// this class.
        /// </summary>
        public string SalaryRange { get; set; }
        public RecruitmentVacancyStatus Status { get; set; }
        public string Tone { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public RecruitmentVacancyWorkModel WorkModel { get; set; }
    }
}
