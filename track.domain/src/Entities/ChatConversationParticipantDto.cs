/*
 * Holds one row of the ChatConversationParticipants table: an employee's membership in a
 * conversation, with an admin flag, join and creation dates and a nullable deletion stamp. It also
 * carries a display name that the chat queries fill in.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ChatConversationParticipants")]
    public class ChatConversationParticipantDto
    {
        /// <summary>Read by the chat queries (column alias), not stored.</summary>
        [NotMapped]
        public string ParticipantName { get; set; }
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdChatConversations { get; set; }
        public Guid IdEmployee { get; set; }
        public bool IsAdmin { get; set; }
        public DateTime JoinDate { get; set; } = AppConstants.GetMinimunDate();
    }
}
