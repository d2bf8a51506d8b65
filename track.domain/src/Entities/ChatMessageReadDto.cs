/*
 * Holds one row of the ChatMessageReads table: a record that an employee read a message at ReadAt,
 * with a nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ChatMessageReads")]
    public class ChatMessageReadDto
    {
        [Key]
        public Guid IdChatMessageReads { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdChatMessages { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime ReadAt { get; set; } = AppConstants.GetMinimunDate();
    }
}
