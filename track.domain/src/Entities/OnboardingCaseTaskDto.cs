/*
 * Holds one task of an onboarding case, tied to the case, a department and a task template. It has
 * a title, a description, a sort order, started and completed flags, and a creation date defaulted
 * from AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("OnboardingCaseTask")]
    public class OnboardingCaseTaskDto
    {
        [Key]
        public Guid IdOnboardingCaseTask { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string Description { get; set; }
        public Guid IdDepartment { get; set; }
        public Guid IdOnboardingCase { get; set; }
        public Guid IdOnboardingTaskTemplate { get; set; }
        public bool IsCompleted { get; set; }
        public bool IsStarted { get; set; }
        /// <summary>
        /// SortOrder is a plain int, and nothing here keeps it unique within a case.
        /// </summary>
        public int SortOrder { get; set; }
        public string Title { get; set; }
    }
}
