/*
 * Record with a TableName attribute for SchedulesChangesRequests: a request by one employee
 * involving two target employees and a schedule for each, with integer Status and StatusSuperior
 * fields.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("SchedulesChangesRequests")]
    public class ScheduleChangeRequestDto
    {
        public int Status { get; set; }
        public int StatusSuperior { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// The key here is named Id, not Id followed by the table name as in the neighbouring
        /// records.
        /// </summary>
        [Key]
        public Guid Id { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesTarget1 { get; set; }
        public Guid IdEmployeesTarget2 { get; set; }
        public Guid IdSchedulesEmployee1 { get; set; }
        public Guid IdSchedulesEmployee2 { get; set; }
    }
}
