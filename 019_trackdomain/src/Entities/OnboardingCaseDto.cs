using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("OnboardingCase")]
    public class OnboardingCaseDto
    {
        [Key]
        public Guid IdOnboardingCase { get; set; }
        public DateTime AdmissionDate { get; set; }
        public DateTime BirthDate { get; set; }
        public string CaseType { get; set; }
        public DateTime CompletedAt { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime DeadlineDate { get; set; }
        public string EmployeeNumber { get; set; }
        public string Gender { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdDepartment { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdLeaveType { get; set; }
        public Guid IdProfile { get; set; }
        public Guid IdRecruitmentCandidate { get; set; }
        public string MaritalStatus { get; set; }
        public string PersonEmail { get; set; }
        public string PersonName { get; set; }
        public int Status { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
