/*
 * Record with a TableName attribute for RecruitmentVacancyAd: the timestamps of one generated ad
 * for a vacancy.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentVacancyAd")]
    public class RecruitmentVacancyAdDto
    {
        [Key]
        public Guid IdRecruitmentVacancyAd { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Non-nullable and starts at AppConstants.GetMinimunDate(), like CreatedAt, while
        /// UpdatedAt stays null until it is set.
        /// </summary>
        public DateTime GeneratedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdRecruitmentVacancy { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
