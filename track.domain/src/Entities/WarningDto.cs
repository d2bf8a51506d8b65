/*
 * A warning for an employee in the Warnings table, with title, description, entry and publish
 * dates and a nullable DeletedAt; the two dates start at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Warnings")]
    public class WarningDto
    {
        [Key]
        public Guid IdWarnings { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public DateTime EntryDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        public DateTime PublishDate { get; set; } = AppConstants.GetMinimunDate();
        public string Title { get; set; }
    }
}
