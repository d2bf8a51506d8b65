/*
 * Holds one row of the ChatConversations table: a conversation flagged by IsGroup, with its
 * creator, name and timestamps. It also carries the unread count that the chat queries fill in.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ChatConversations")]
    public class ChatConversationDto
    {
        /// <summary>Read by the chat queries (column alias), not stored.</summary>
        [NotMapped]
        public int UnreadCount { get; set; }
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployeeWhoCreated { get; set; }
        public bool IsGroup { get; set; }
        /// <summary>
        /// Starts at AppConstants.GetMinimunDate(), so it holds a value even before any message
        /// exists.
        /// </summary>
        public DateTime LastMessageAt { get; set; } = AppConstants.GetMinimunDate();
        public string Name { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
