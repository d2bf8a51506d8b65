/*
 * One export row pairing an entry movement and an exit movement, each with its time and
 * identifier, for a named, numbered person in a department.
 */
using System;
using System.Collections.Generic;

namespace track.application.Logic.ImportExport
{
    public class TalentiaMovementExportRow
    {
        /// <summary>
        /// Text properties start empty rather than null on a new row.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;
        public DateTime EntryDateTime { get; set; }
        public Guid EntryMovementId { get; set; }
        public DateTime ExitDateTime { get; set; }
        public Guid ExitMovementId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Number { get; set; } = string.Empty;
    }
}
