/*
 * Points a mandatory plan at one target. TargetId is a Guid whose kind is given by TargetType, so
 * one column holds ids of different kinds.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("TrainingMandatoryPlanTarget")]
    public class TrainingMandatoryPlanTargetDto
    {
        [Key]
        public Guid IdTrainingMandatoryPlanTarget { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdTrainingMandatoryPlan { get; set; }
        public Guid TargetId { get; set; }
        public TrainingMandatoryTargetType TargetType { get; set; }
    }
}
