/*
 * Record with a TableName attribute for RecruitmentPlatformLookupValue: an external code and label
 * for one platform and lookup kind, with an active flag and a sort order;
 * RecruitmentPlatformLookupMappingDto refers to it through IdRecruitmentPlatformLookupValue.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("RecruitmentPlatformLookupValue")]
    public class RecruitmentPlatformLookupValueDto
    {
        [Key]
        public Guid IdRecruitmentPlatformLookupValue { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public string ExternalCode { get; set; }
        public string ExternalLabel { get; set; }
        public bool IsActive { get; set; }
        public RecruitmentPlatformLookupKind LookupKind { get; set; }
        public string PlatformCode { get; set; }
        public int SortOrder { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
