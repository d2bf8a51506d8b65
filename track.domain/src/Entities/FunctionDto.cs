/*
 * Holds one Functions row keyed by IdFunctions, with a name, a description and nullable update and
 * deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Functions")]
    public class FunctionDto
    {
        [Key]
        public Guid IdFunctions { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Id is a second name for IdFunctions, so reading or writing either one touches the same
        /// value. It is marked NotMapped so it is not stored as a column of its own.
        /// </summary>
        [NotMapped]
        public Guid Id { get { return IdFunctions; } set { IdFunctions = value; } }
        public string Name { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
