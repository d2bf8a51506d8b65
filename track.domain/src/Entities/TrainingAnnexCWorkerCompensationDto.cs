/*
 * Stores one employee's compensation minutes for a given Year, with created, updated and deleted
 * times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TrainingAnnexCWorkerCompensation")]
    public class TrainingAnnexCWorkerCompensationDto
    {
        [Key]
        public Guid IdTrainingAnnexCWorkerCompensation { get; set; }
        /// <summary>
        /// A whole count of minutes. Converting to hours means dividing by 60: for example, 90
        /// minutes gives 1.5 hours.
        /// </summary>
        public int CompensationMinutes { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int Year { get; set; }
    }
}
