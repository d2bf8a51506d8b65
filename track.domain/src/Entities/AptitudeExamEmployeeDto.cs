/*
 * Holds one row of the AptitudeExamsEmployee table: an exam of a given kind taken by an employee.
 * Its exam and expiration dates both start at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AptitudeExamsEmployee")]
    public class AptitudeExamEmployeeDto
    {
        [Key]
        public Guid IdAptitudeExamsEmployee { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public DateTime ExameDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime ExpirationDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdAptitudeExam { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
