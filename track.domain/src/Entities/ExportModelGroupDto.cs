/*
 * Carries one row for the ExportModelGroup table, keyed by Id, with plain category, name,
 * description and active fields.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ExportModelGroup")]
    public class ExportModelGroupDto
    {
        public string Category { get; set; }
        public string Description { get; set; }
        [Key]
        public Guid Id { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
    }
}
