/*
 * Tagged for the ExpenseTypes table, this class pairs a Guid key with a name.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ExpenseTypes")]
    public class ExpenseTypeDto
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// Free text; null when unset.
        /// </summary>
        public string Name { get; set; }
    }
}
