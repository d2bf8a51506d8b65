/*
 * Record with a TableName attribute for RecruitmentPlatformCredential: a client id and a protected
 * secret string for one platform code.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentPlatformCredential")]
    public class RecruitmentPlatformCredentialDto
    {
        [Key]
        public Guid IdRecruitmentPlatformCredential { get; set; }
        public string ClientId { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string PlatformCode { get; set; }
        /// <summary>
        /// Stored as given; this class does no protecting or unprotecting of the text itself.
        /// </summary>
        public string SecretProtected { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
