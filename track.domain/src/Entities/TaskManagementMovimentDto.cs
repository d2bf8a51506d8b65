/*
 * Stores one TaskManagementMoviments row: a card number, a task number, the source Ip as a string,
 * a date and an int Imported marker.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("TaskManagementMoviments")]
    public class TaskManagementMovimentDto
    {
        [Key]
        public Guid IdTaskManagementMoviments { get; set; }
        public string CardNumber { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Imported is an int, not a bool.
        /// </summary>
        public int Imported { get; set; }
        public string Ip { get; set; }
        public string TaskNumber { get; set; }
    }
}
