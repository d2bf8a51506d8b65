using System;
using System.Collections.Generic;
using track.domain.Attributes;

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
        public DateTime OccurrenceDate { get; set; }
        public int Readed { get; set; }
        public string TypeMailBox { get; set; }
    }
}
