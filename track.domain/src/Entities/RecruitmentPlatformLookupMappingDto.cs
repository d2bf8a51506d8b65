/*
 * Record with a TableName attribute for RecruitmentPlatformLookupMapping: links an internal record
 * to a platform lookup value of a given kind, per client and platform code.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("RecruitmentPlatformLookupMapping")]
    public class RecruitmentPlatformLookupMappingDto
    {
        [Key]
        public Guid IdRecruitmentPlatformLookupMapping { get; set; }
        public string ClientId { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdRecruitmentPlatformLookupValue { get; set; }
        /// <summary>
        /// The internal side is described by three fields, this id, InternalSourceKey and
        /// InternalSourceType; of the three, only the string key can be null.
        /// </summary>
        public Guid InternalSourceId { get; set; }
        public string InternalSourceKey { get; set; }
        public RecruitmentInternalSourceType InternalSourceType { get; set; }
        public RecruitmentPlatformLookupKind LookupKind { get; set; }
        public string PlatformCode { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
