/*
 * Holds one row of the ChatAiMessage table: the employee, a send date and a nullable creation
 * stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ChatAiMessage")]
    public class ChatAiMessageDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime? CreatedAt { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime SendDate { get; set; }
    }
}
