/*
 * Describes one export field by key, entity type, data type and position; it carries no table or
 * key attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExportModelFieldDto
    {
        public string DataType { get; set; }
        public string EntityType { get; set; }
        public string FieldKey { get; set; }
        /// <summary>
        /// Plain int; nothing here keeps orders unique or contiguous.
        /// </summary>
        public int FieldOrder { get; set; }
    }
}
