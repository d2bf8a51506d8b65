/*
 * Stores and reads chat data through the shared GenericRepository: conversations, participants,
 * messages, read receipts, attachments, AI chat messages and a mailbox list. Reads are
 * hand-written SQL whose rows map to DTOs, and writes build DTOs stamped with DateTime.Now before
 * passing them to Insert or Update. State is shared between methods through the tables.
 * SaveChatMessage bumps LastMessageAt, which orders the conversation list, and
 * MarkAllConversationMessagesAsRead adds ChatMessageReads rows, which the unread counts and
 * WasRead flags look for. Removing a participant sets DeletedAt instead of deleting the row, and
 * most queries filter on DeletedAt IS NULL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Newtonsoft.Json;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Services;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.infrastructure.data.Repositories
{
    public class ChatRepository : IChatRepository
    {
        /// <summary>
        /// Every query, insert and update in this class goes through this one repository instance.
        /// </summary>
        private readonly GenericRepository _repository;

        public ChatRepository(GenericRepository repository)
        {
            _repository = repository;
        }

        public List<ChatConversationAggregateDto> GetChatConversationsByEmployee(Guid idEmployees)
        {
            // Builds one row per active conversation of the employee. The Split1 to Split4 marker
            // columns divide each row into five objects in the same order as the Type array below:
            // creator (e), last-message sender (e1), conversation (c, plus UnreadCount), last
            // message (m) and the other participant (e2). Moving a column group, or adding one,
            // means changing the Type array and splitOn together.
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT 
                    e.*, 
                    '' AS Split1, 
                    e1.*, 
                    '' AS Split2, 
                    c.*, 
                    ISNULL(unread.Count, 0) AS UnreadCount,
                    '' AS Split3, 
                    m.*, 
                    '' AS Split4, 
                    e2.*
                FROM ChatConversations c
                INNER JOIN ChatConversationParticipants p ON c.Id = p.IdChatConversations
                INNER JOIN Employees e ON e.idemployees = c.idEmployeeWhoCreated
                OUTER APPLY (
                    SELECT TOP 1 *
                    FROM ChatMessages m
                    WHERE m.idChatConversations = c.Id
                    ORDER BY m.sendDate DESC
                ) m
                LEFT JOIN Employees e1 ON e1.idEmployees = m.idEmployeeWhoSent
                OUTER APPLY (
                    SELECT TOP 1 p2.*
                    FROM ChatConversationParticipants p2
                    WHERE p2.IdChatConversations = c.Id 
                      AND p2.IdEmployee <> p.IdEmployee
                ) pOther
                LEFT JOIN Employees e2 ON e2.IdEmployees = pOther.IdEmployee
                OUTER APPLY (
                    SELECT COUNT(*) AS Count
                    FROM ChatMessages m2
                    LEFT JOIN ChatMessageReads r ON m2.Id = r.IdChatMessages AND r.idEmployee = p.IdEmployee
                    WHERE m2.IdChatConversations = c.Id 
                      AND m2.idEmployeeWhoSent <> p.IdEmployee
                      AND m2.DeletedAt IS NULL
                      AND r.Id IS NULL
                ) unread

                WHERE 
                    c.deletedAt IS NULL 
                    AND p.DeletedAt IS NULL
                    AND p.idEmployee = @IdEmployees
                ORDER BY c.lastMessageAt DESC ";

            // splitOn names the marker columns where Dapper starts mapping the next object.
            // UnreadCount follows c.* and comes before Split3, so it lands on ChatConversationDto.
            return _repository.QueryMultipleObjects<ChatConversationAggregateDto>(
                sql,
                new Type[]
                {
                    typeof(EmployeeDto),
                    typeof(EmployeeDto),       // Employee who sent last message (e1)
                    typeof(ChatConversationDto),
                    typeof(ChatMessageDto),
                    typeof(EmployeeDto)        // OTHER participant (e2)
                },
                objects =>
                {
                    var employeeWhoCreated = (EmployeeDto)objects[0];
                    // The last message, its sender and the other participant come from OUTER APPLY
                    // or LEFT JOIN, so their columns can be null. If the mapper yields null for
                    // any of them, the ?? fallbacks put an empty DTO in its place, so callers
                    // always get a non-null object.
                    var employeeWhoSendLastMessage = (EmployeeDto?)objects[1] ?? new EmployeeDto();
                    var chatConversation = (ChatConversationDto)objects[2];
                    var lastChatMessage = (ChatMessageDto?)objects[3] ?? new ChatMessageDto();
                    var employeeOther = (EmployeeDto?)objects[4] ?? new EmployeeDto();

                    return new ChatConversationAggregateDto
                    {
                        EmployeeWhoCreated = employeeWhoCreated,
                        EmployeeWhoSendLastMessage = employeeWhoSendLastMessage,
                        EmployeeOther = employeeOther,
                        ChatConversation = chatConversation,
                        LastChatMessage = lastChatMessage
                    };
                },
                new { IdEmployees = idEmployees },
                splitOn: "Split1,Split2,Split3,Split4"
            ).ToList();
        }

        /// <summary>
        /// Returns the new conversation id. Returns Guid.Empty only if the conversation row itself
        /// fails to insert; a failed participant insert is logged and the loop goes on.
        /// </summary>
        public Guid CreateGroupConversation(string name, Guid creatorId, List<Guid> participantIds)
        {
            var conversation = new ChatConversationDto
            {
                Id = Guid.NewGuid(),
                IdEmployeeWhoCreated = creatorId,
                Name = name,
                IsGroup = true,
                CreatedAt = DateTime.Now,
                LastMessageAt = DateTime.Now
            };

            if (!_repository.Insert(conversation))
            {
                AppLog.Log.Error($"ChatRepository.CreateGroupConversation: failed to insert conversation (creator={creatorId}, name={name}).", null);
                return Guid.Empty;
            }

            // Adds the creator when the caller's list lacks them. A copy is made, so the caller's
            // list is not changed. Example: participants [A, B] with creator C become [A, B, C],
            // and only C gets IsAdmin. Each list entry is inserted once, so a repeated id gives
            // repeated participant rows.
            var allParticipants = participantIds.Contains(creatorId)
                ? participantIds
                : new List<Guid>(participantIds) { creatorId };

            foreach (var empId in allParticipants)
            {
                var participant = new ChatConversationParticipantDto
                {
                    Id = Guid.NewGuid(),
                    IdChatConversations = conversation.Id,
                    IdEmployee = empId,
                    IsAdmin = empId == creatorId,
                    JoinDate = DateTime.Now,
                    CreatedAt = DateTime.Now
                };

                if (!_repository.Insert(participant) ) {
                    AppLog.Log.Error($"ChatRepository.CreateGroupConversation: failed to add participant {empId} to conversation {conversation.Id}.", null);
                }
            }

            return conversation.Id;
        }

        /// <summary>
        /// ParticipantName comes from the joined Employees row. Participants whose DeletedAt is set
        /// are left out.
        /// </summary>
        public List<ChatConversationParticipantDto> GetChatConversationParticipants(Guid idConversation)
        {
            var sql = @"
                SELECT p.*, e.name as ParticipantName
                FROM ChatConversationParticipants p
                JOIN Employees e ON p.idEmployee = e.IdEmployees
                WHERE p.IdChatConversations = @IdConversation AND p.DeletedAt IS NULL";

            return _repository.QueryCustom<ChatConversationParticipantDto>(sql, new { IdConversation = idConversation }).ToList();
        }

        /// <summary>
        /// Counts only active rows. The result is read through dynamic, so the Count alias must
        /// match the property used on it.
        /// </summary>
        public bool IsUserInConversation(Guid idConversation, Guid idEmployee)
        {
            var sql = @"
                SELECT COUNT(1) as Count
                FROM ChatConversationParticipants
                WHERE IdChatConversations = @IdConversation 
                AND idEmployee = @idEmployee
                AND DeletedAt IS NULL";

            var result = _repository.QueryCustom<dynamic>(sql, new { IdConversation = idConversation, idEmployee = idEmployee }).FirstOrDefault();
            return result != null && result.Count > 0;
        }

        /// <summary>
        /// Throws when the conversation is missing or is not a group. Returns true without
        /// inserting when the employee already has an active participant row, so repeated calls add
        /// no duplicates.
        /// </summary>
        public bool AddParticipantToConversation(Guid idConversation, Guid idEmployee, bool isAdmin)
        {
            var conversation = _repository.Get<ChatConversationDto>(idConversation);
            if (conversation == null || !conversation.IsGroup)
            {
                throw new Exception("Can only add participants to group conversations");
            }

            if (IsUserInConversation(idConversation, idEmployee))
            {
                return true; // Already there
            }

            var participant = new ChatConversationParticipantDto
            {
                IdChatConversations = idConversation,
                IdEmployee = idEmployee,
                IsAdmin = isAdmin
            };

            return _repository.Insert(participant);
        }

        /// <summary>
        /// Soft-deletes the employee's active participant row by setting DeletedAt. Returns false
        /// when there is no such row. If more than one matches, only the first is updated.
        /// </summary>
        public bool RemoveParticipantFromConversation(Guid idConversation, Guid idEmployee)
        {
             // Find the participant record
            var sql = @"
                SELECT *
                FROM ChatConversationParticipants
                WHERE IdChatConversations = @IdConversation 
                AND idEmployee = @idEmployee
                AND DeletedAt IS NULL";
            
            var participant = _repository.QueryCustom<ChatConversationParticipantDto>(sql, new { IdConversation = idConversation, idEmployee = idEmployee }).FirstOrDefault();
            
            if (participant == null)
            {
                return false; // Not found or already removed
            }

            participant.DeletedAt = DateTime.Now;
            return _repository.Update(participant);
        }


        public List<ChatMessageDto> GetChatConversationMessages(Guid idConversation, int skip, int take, Guid idEmployees)
        {
            var sql = @"
                SELECT 
                    m.*,
                    e.Name AS SenderName,
                    CASE 
                        WHEN m.idEmployeeWhoSent = @CurrentUserId THEN
                            CASE WHEN (
                                SELECT COUNT(*)
                                FROM ChatConversationParticipants p
                                WHERE p.idChatConversations = m.idChatConversations
                                AND p.idEmployee <> @CurrentUserId
                                AND p.deletedAt IS NULL
                                AND NOT EXISTS (
                                    SELECT 1
                                    FROM ChatMessageReads r
                                    WHERE r.idChatMessages = m.id
                                    AND r.idEmployee = p.idEmployee
                                    AND r.deletedAt IS NULL
                                )
                            ) = 0 THEN 1 ELSE 0 END
                        ELSE 1
                    END AS WasRead
                FROM ChatMessages m
                INNER JOIN Employees e ON m.idEmployeeWhoSent = e.IdEmployees
                WHERE m.IdChatConversations = @IdConversation AND m.DeletedAt IS NULL
                ORDER BY m.SendDate DESC
                OFFSET @Skip ROWS
                FETCH NEXT @Take ROWS ONLY";

            return _repository.QueryCustom<ChatMessageDto>(sql, new { IdConversation = idConversation , CurrentUserId = idEmployees, Skip = skip, Take = take }).ToList();
        }

        /// <summary>
        /// Throws if the message insert fails. Otherwise it updates the conversation's
        /// LastMessageAt, which moves the conversation to the top of
        /// GetChatConversationsByEmployee. The result of that update does not change what is
        /// returned.
        /// </summary>
        public Guid SaveChatMessage(Guid idConversation, Guid idEmployeeSender, string content)
        {
            var message = new ChatMessageDto
            {
                IdChatConversations = idConversation,
                IdEmployeeWhoSent = idEmployeeSender,
                Content = content,
                SendDate = DateTime.Now
            };

            if (!_repository.Insert(message))
            {
                throw new Exception("Error saving chat message");
            }

            // Update conversation lastMessageAt
            var conversation = _repository.Get<ChatConversationDto>(idConversation);
            if (conversation != null)
            {
                conversation.LastMessageAt = DateTime.Now;
                conversation.UpdatedAt = DateTime.Now;
                _repository.Update(conversation);
            }

            // Returns message.Id as it stands after Insert; this method sets no Id itself.
            return message.Id;
        }

        /// <summary>
        /// Selects every live message in the conversation that has no read row for the employee,
        /// then inserts one ChatMessageReadDto for each.
        /// </summary>
        public bool MarkAllConversationMessagesAsRead(Guid idConversation, Guid idEmployee)
        {
            var sql = @"
                SELECT m.*
                FROM ChatMessages m
                LEFT JOIN ChatMessageReads r ON m.Id = r.IdChatMessages AND r.idEmployee = @idEmployee
                WHERE m.IdChatConversations = @IdConversation 
                AND m.DeletedAt IS NULL 
                AND r.Id IS NULL";

             var unreadMessages = _repository.QueryCustom<ChatMessageDto>(sql, new { IdConversation = idConversation , idEmployee = idEmployee});

            // The loop does not stop when an insert fails. allOk becomes false and the rest are
            // still tried. With no unread messages the loop does nothing, and the method returns
            // true.
            bool allOk = true;
            foreach (var msg in unreadMessages)
            {
                var read = new ChatMessageReadDto
                {
                    IdChatMessages = msg.Id,
                    IdEmployee = idEmployee,
                    ReadAt = DateTime.Now
                };
                if (!_repository.Insert(read))
                {
                    allOk = false;
                }
            }

            return allOk;
        }

        /// <summary>
        /// Totals unread messages over every conversation where the employee's participation is
        /// active. A message counts only if someone else sent it, it is not deleted, and the
        /// employee has no read row for it, which matches the per-conversation UnreadCount rule.
        /// </summary>
        public int GetTotalUnreadMessagesCount(Guid idEmployee)
        {
            var sql = @"
                SELECT COUNT(m.Id) as Count
                FROM ChatMessages m
                INNER JOIN ChatConversationParticipants p 
                    ON m.IdChatConversations = p.IdChatConversations AND p.idEmployee = @idEmployee
                LEFT JOIN ChatMessageReads r 
                    ON m.Id = r.IdChatMessages AND r.idEmployee = @idEmployee
                WHERE m.idEmployeeWhoSent <> @idEmployee
                AND m.DeletedAt IS NULL 
                AND p.DeletedAt IS NULL
                AND r.Id IS NULL";

            var result = _repository.QueryCustom<dynamic>(sql, new { idEmployee = idEmployee }).FirstOrDefault();
            // The count comes back through dynamic. If no row is returned, the method returns 0.
            if (result != null )
            {
                return (int)result.Count;
            }
            return 0;
        }

        /// <summary>
        /// Lists the attachments of one message, skipping those with DeletedAt set.
        /// </summary>
        public List<ChatAttachmentDto> GetChatMessageAttachments(Guid idMessage)
        {
            var sql = @"
                SELECT *
                FROM ChatAttachments
                WHERE IdChatMessages = @IdMessage AND DeletedAt IS NULL";
            
            return _repository.QueryCustom<ChatAttachmentDto>(sql, new { IdMessage = idMessage }).ToList();
        }

        /// <summary>
        /// Throws if the insert fails. Otherwise it returns attachment.Id as it stands after
        /// Insert.
        /// </summary>
        public Guid SaveChatAttachment(Guid idMessage, string fileName, byte[] fileBytes, int fileSize, string fileType)
        {
             var attachment = new ChatAttachmentDto
            {
                IdChatMessages = idMessage,
                FileName = fileName,
                FileBytes = fileBytes,
                FileSize = fileSize,
                FileType = fileType
            };

            if (!_repository.Insert(attachment))
            {
                throw new Exception("Error saving chat attachment");
            }

            return attachment.Id;
        }

        /// <summary>
        /// Creates a non-group conversation with exactly two participants. The current employee is
        /// the admin and the target is not. Both participant rows point at the conversation's new
        /// Guid.
        /// </summary>
        public Guid CreatePrivateConversation(string conversationName, Guid idEmployeeCurrent, Guid idEmployeeTarget)
        {
            var conversation = new ChatConversationDto
            {
                Id = Guid.NewGuid(),
                Name = conversationName,
                IsGroup = false,
                IdEmployeeWhoCreated = idEmployeeCurrent,
                CreatedAt = DateTime.Now,
                LastMessageAt = DateTime.Now
            };

            _repository.Insert(conversation);
            var me = new ChatConversationParticipantDto
            {
                Id = Guid.NewGuid(),
                IdChatConversations = conversation.Id,
                IdEmployee = idEmployeeCurrent,
                IsAdmin = true,
                JoinDate = DateTime.Now,
                CreatedAt = DateTime.Now
            };

            var other = new ChatConversationParticipantDto
            {
                Id = Guid.NewGuid(),
                IdChatConversations = conversation.Id,
                IdEmployee = idEmployeeTarget,
                IsAdmin = false,
                JoinDate = DateTime.Now,
                CreatedAt = DateTime.Now
            };
            _repository.Insert(me);
            _repository.Insert(other);

            return conversation.Id;
        }

        /// <summary>
        /// When all is false, the fixed filter readed = 0 is added, so only unread mailbox entries
        /// for the superior come back. Only that constant string is put into the SQL; the employee
        /// id stays a parameter.
        /// </summary>
        public List<MailBoxDto> GetMailBoxListDtoByEmployee(Guid idEmployees, bool all)
        {
            var where = string.Empty;
            if (!all)
            {
                where = "AND readed = 0";
            }

            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM MailBox
                WHERE deletedAt IS NULL
                  AND idEmployeesSuperior = @IdEmployees
                  {where}
                ORDER BY occurrenceDate DESC";

            return _repository.QueryCustom<MailBoxDto>(sql, new { IdEmployees = idEmployees }).ToList();
        }

        /// <summary>
        /// Fills missing values before inserting: an empty Id gets a new Guid, a null CreatedAt and
        /// a default SendDate get DateTime.Now. Values that are already set are kept. On a failed
        /// insert the error is logged and Guid.Empty is returned.
        /// </summary>
        public Guid SaveChatAiMessage(ChatAiMessageDto message)
        {
            if (message.Id == Guid.Empty)
            {
                message.Id = Guid.NewGuid();
            }

            if (!message.CreatedAt.HasValue)
            {
                message.CreatedAt = DateTime.Now;
            }

            if (message.SendDate == default(DateTime))
            {
                message.SendDate = DateTime.Now;
            }

            if (!_repository.Insert(message))
            {
                AppLog.Log.Error($"ChatRepository failed to save Chat AI message for employee {message.IdEmployee}", null);
                return Guid.Empty;
            }

            return message.Id;
        }

        public List<ChatAiMessageDto> GetChatAiMessagesByEmployee(Guid idEmployee, int skip, int take)
        {
            // A take of zero or less returns an empty list without querying. SQL Server rejects a
            // FETCH NEXT count below one.
            if (take <= 0)
            {
                return new List<ChatAiMessageDto>();
            }

            // The inner query takes the newest page by sendDate, and the outer query turns that
            // page back into oldest-first order. Example: with skip 0 and take 20, the 20 most
            // recent messages come back in chronological order. With skip 20, the 20 before those
            // come back.
            var query = @"
                SELECT *
                FROM (
                    SELECT *
                    FROM ChatAiMessages
                    WHERE idEmployee = @IdEmployee
                      AND deletedAt IS NULL
                    ORDER BY sendDate DESC
                    OFFSET @Skip ROWS
                    FETCH NEXT @Take ROWS ONLY
                ) recent
                ORDER BY sendDate ASC";

            return _repository.QueryCustom<ChatAiMessageDto>(query, new { IdEmployee = idEmployee, Skip = skip, Take = take }).ToList();
        }
    }
}
