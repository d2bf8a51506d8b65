/*
 * Holds one News row: a named item with a description, a type by IdNewsType plus a NewTypeName
 * string, and Start and Stop dates.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("News")]
    public class NewDto
    {
        [Key]
        public Guid IdNews { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public Guid IdNewsType { get; set; }
        public string Name { get; set; }
        public string NewTypeName { get; set; }
        /// <summary>
        /// Start and Stop both begin at AppConstants.GetMinimunDate(), and nothing here checks that
        /// Stop follows Start.
        /// </summary>
        public DateTime Start { get; set; } = AppConstants.GetMinimunDate();
        public DateTime Stop { get; set; } = AppConstants.GetMinimunDate();
    }
}
