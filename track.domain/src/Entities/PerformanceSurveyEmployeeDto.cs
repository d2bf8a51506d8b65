/*
 * Holds one link row between a survey and an employee, through IdPerformanceSurvey and
 * IdEmployees. Its creation time defaults to AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("PerformanceSurveyEmployee")]
    public class PerformanceSurveyEmployeeDto
    {
        [Key]
        public Guid IdPerformanceSurveyEmployee { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
    }
}
