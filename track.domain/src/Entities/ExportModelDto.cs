/*
 * Tagged for the ExportModel table, this class describes an export model: entity type, output
 * format, file name pattern, active flag and owning group.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ExportModel")]
    public class ExportModelDto
    {
        [Key]
        public Guid Id { get; set; }
        public string EntityType { get; set; }
        /// <summary>
        /// A string; any placeholder syntax is read by other code.
        /// </summary>
        public string FileNamePattern { get; set; }
        /// <summary>
        /// Links the model to its group by Guid.
        /// </summary>
        public Guid IdExportModelGroup { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Free text, unchecked here.
        /// </summary>
        public string OutputFormat { get; set; }
    }
}
