using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("Training")]
    public class TrainingDto
    {
        [Key]
        public Guid IdTraining { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime DateTraining { get; set; }
        public DateTime? DeletedAt { get; set; }
        public TrainingDeliveryType DeliveryType { get; set; }
        public bool Efficiency { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdTrainingCourse { get; set; }
        public int NumberOfHours { get; set; }
        public bool Presence { get; set; }
    }
}
