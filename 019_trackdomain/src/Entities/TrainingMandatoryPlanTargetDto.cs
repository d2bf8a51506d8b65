using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TrainingMandatoryPlanTarget")]
    public class TrainingMandatoryPlanTargetDto
    {
        [Key]
        public Guid IdTrainingMandatoryPlanTarget { get; set; }
        public Guid IdTrainingMandatoryPlan { get; set; }
    }
}
