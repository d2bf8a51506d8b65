/*
 * Record with a TableName attribute for RecruitmentPipelineStage: a named, ordered stage with
 * active and default flags, a chart colour string and a switch for the funnel chart.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("RecruitmentPipelineStage")]
    public class RecruitmentPipelineStageDto
    {
        [Key]
        public Guid IdRecruitmentPipelineStage { get; set; }
        public string ChartColor { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string Name { get; set; }
        public bool ShowInFunnelChart { get; set; }
        /// <summary>
        /// Ordering value with no range or uniqueness check in this class.
        /// </summary>
        public int SortOrder { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
