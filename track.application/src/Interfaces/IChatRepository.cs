/*
 * Declares chat storage for employees: group and private conversations, their participants, paged
 * messages, read state, attachments, mailbox entries and AI chat messages. The create and save
 * methods return the new Guid. Adding or removing a participant and marking messages as read each
 * return a bool.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.Interfaces
{
    public interface IChatRepository
    {
        List<ChatConversationAggregateDto> GetChatConversationsByEmployee(Guid idEmployees);
        Guid CreateGroupConversation(string name, Guid creatorId, List<Guid> participantIds);
        List<ChatConversationParticipantDto> GetChatConversationParticipants(Guid idConversation);
        bool IsUserInConversation(Guid idConversation, Guid idEmployee);
        bool AddParticipantToConversation(Guid idConversation, Guid idEmployee, bool isAdmin);
        bool RemoveParticipantFromConversation(Guid idConversation, Guid idEmployee);
        /// <summary>
        /// skip and take page through the messages, and the requesting employee's id is passed
        /// together with the conversation id.
        /// </summary>
        List<ChatMessageDto> GetChatConversationMessages(Guid idConversation, int skip, int take, Guid idEmployees);
        Guid SaveChatMessage(Guid idConversation, Guid idEmployeeSender, string content);
        bool MarkAllConversationMessagesAsRead(Guid idConversation, Guid idEmployee);
        int GetTotalUnreadMessagesCount(Guid idEmployee);
        List<ChatAttachmentDto> GetChatMessageAttachments(Guid idMessage);
        /// <summary>
        /// Takes the file bytes with a separate fileSize and fileType, all tied to an existing
        /// message id.
        /// </summary>
        Guid SaveChatAttachment(Guid idMessage, string fileName, byte[] fileBytes, int fileSize, string fileType);

        Guid CreatePrivateConversation(string conversationName, Guid idEmployeeCurrent, Guid idEmployeeTarget);

        List<MailBoxDto> GetMailBoxListDtoByEmployee(Guid idEmployees, bool all);
        Guid SaveChatAiMessage(ChatAiMessageDto message);
        List<ChatAiMessageDto> GetChatAiMessagesByEmployee(Guid idEmployee, int skip, int take);
    }
}
