using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ChatConversations")]
    public class ChatConversationDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeeWhoCreated { get; set; }
        public bool IsGroup { get; set; }
        public DateTime LastMessageAt { get; set; }
        public string Name { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
