/*
 * Groups a conversation with its last message and three employees: the creator, the last sender
 * and the other party. It carries no TableName.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ChatConversationAggregateDto
    {
        public ChatConversationDto ChatConversation { get; set; }
        public EmployeeDto EmployeeOther { get; set; }
        public EmployeeDto EmployeeWhoCreated { get; set; }
        public EmployeeDto EmployeeWhoSendLastMessage { get; set; }
        public ChatMessageDto LastChatMessage { get; set; }
    }
}
