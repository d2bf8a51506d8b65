using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ChatMessages")]
    public class ChatMessageDto
    {
        [Key]
        public Guid Id { get; set; }
        public string Content { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdChatConversations { get; set; }
        public Guid IdEmployeeWhoSent { get; set; }
        public DateTime SendDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
