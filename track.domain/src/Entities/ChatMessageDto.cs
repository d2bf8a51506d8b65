using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ChatMessages")]
    public class ChatMessageDto
    {
        /// <summary>Read by the chat queries (column alias), not stored.</summary>
        [NotMapped]
        public string SenderName { get; set; }
        /// <summary>Read by the chat queries (column alias), not stored.</summary>
        [NotMapped]
        public bool WasRead { get; set; }
        [Key]
        public Guid Id { get; set; }
        public string Content { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdChatConversations { get; set; }
        public Guid IdEmployeeWhoSent { get; set; }
        public DateTime SendDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
