/*
 * Holds one OnboardingTaskTemplate row: a named task for a case type and a department, with a
 * description, an IsActive flag, a sort order and nullable creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("OnboardingTaskTemplate")]
    public class OnboardingTaskTemplateDto
    {
        [Key]
        public Guid IdOnboardingTaskTemplate { get; set; }
        /// <summary>
        /// CaseType uses the same OnboardingCaseType enum as OnboardingCaseDto.CaseType.
        /// </summary>
        public OnboardingCaseType CaseType { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public Guid IdDepartment { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
