/*
 * Holds one OnboardingCase row. It carries the case type and status enums, the person's name,
 * email and personal data, and optional links to an employee, department, profile, leave type,
 * career function and recruitment candidate. It also has dates for admission, birth, deadline,
 * creation, completion, update and deletion.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("OnboardingCase")]
    public class OnboardingCaseDto
    {
        [Key]
        public Guid IdOnboardingCase { get; set; }
        public DateTime? AdmissionDate { get; set; }
        public DateTime? BirthDate { get; set; }
        public OnboardingCaseType CaseType { get; set; }
        public DateTime? CompletedAt { get; set; }
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// DeadlineDate is the only non-nullable date here and starts from
        /// AppConstants.GetMinimunDate() for each new instance.
        /// </summary>
        public DateTime DeadlineDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public int? EmployeeNumber { get; set; }
        /// <summary>
        /// Gender and MaritalStatus are nullable ints, and this class gives their numbers no
        /// meaning.
        /// </summary>
        public int? Gender { get; set; }
        public Guid? IdCareerFunction { get; set; }
        public Guid? IdDepartment { get; set; }
        public Guid? IdEmployee { get; set; }
        public Guid? IdLeaveType { get; set; }
        public Guid? IdProfile { get; set; }
        public Guid? IdRecruitmentCandidate { get; set; }
        public int? MaritalStatus { get; set; }
        public string PersonEmail { get; set; }
        public string PersonName { get; set; }
        public OnboardingCaseStatus Status { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
