/*
 * Holds one MailBox message row: the employee, a superior employee, the text, a type string, an
 * int Readed field and an occurrence date.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("MailBox")]
    public class MailBoxDto
    {
        [Key]
        public Guid IdMailBox { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesSuperior { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// OccurrenceDate starts from AppConstants.GetMinimunDate() for each new instance.
        /// </summary>
        public DateTime OccurrenceDate { get; set; } = AppConstants.GetMinimunDate();
        public int Readed { get; set; }
        public string TypeMailBox { get; set; }
    }
}
