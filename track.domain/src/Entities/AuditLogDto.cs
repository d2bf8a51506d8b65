/*
 * Holds one row of the AuditLog table: who acted (IdEmployees), from which app, browser, device
 * and address, and on which table and record. It also keeps the values before and after the
 * action, all as text except the ids and ActionDate.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("AuditLog")]
    public class AuditLogDto
    {
        [Key]
        public Guid Id { get; set; }
        public string Action { get; set; }
        public DateTime ActionDate { get; set; } = AppConstants.GetMinimunDate();
        public string App { get; set; }
        public string Browser { get; set; }
        public string Device { get; set; }
        public Guid IdEmployees { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// NewValues and OldValues are plain strings, so any format inside them is set by whoever
        /// writes the row.
        /// </summary>
        public string NewValues { get; set; }
        public string OldValues { get; set; }
        public string OperationResult { get; set; }
        public string OperationType { get; set; }
        public string PageName { get; set; }
        public Guid RecordId { get; set; }
        public string SearchCriteria { get; set; }
        public string SearchResults { get; set; }
        public string TableName { get; set; }
    }
}
