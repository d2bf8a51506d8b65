/*
 * Serves the chat screen through static page methods that read and change conversations, messages,
 * attachments and participants for the logged-in employee. Each method takes the TimeTrack object
 * stored in session under "timeTrackLogic" and works through its Logic.ChatRepository, with
 * employee names and photos looked up in Logic.AuxiliarTables.Employees. Results are flattened
 * into string-keyed view model classes for the client. When input is bad, the session is empty or,
 * for methods taking a conversation id, the caller is not a participant, the methods return an
 * empty list, false or an empty string instead of throwing.
 */
using System;
using System.Web.UI;
using System.Web.Services;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TimeLogic;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.domain.Entities;
using System.IO;

namespace Chat
{
    /// <summary>
    /// Keeps no state of its own: every method finds the current employee through the session
    /// object on each call. The nested view models define the shape of the data the client
    /// receives.
    /// </summary>
    public class ChatService : System.Web.UI.Page
    {
        /// <summary>
        /// One message as sent to the client. Guids become strings, and Mine tells the client
        /// whether the current employee sent the message.
        /// </summary>
        public class MessageViewModel
        {
            public string Id { get; set; }
            public string IdEmployeeWhoSent { get; set; }
            public string SenderName { get; set; }
            public string Content { get; set; }
            public DateTime SendDate { get; set; }
            public bool WasRead { get; set; }
            public bool Mine { get; set; }
            public string SenderPhotoUrl { get; set; }
            /// <summary>
            /// Filled by GetConversationMessages with a list that is empty, not null, when the
            /// message has no attachments or they could not be loaded.
            /// </summary>
            public List<AttachmentViewModel> Attachments { get; set; }
        }

        /// <summary>
        /// Describes a saved attachment. FileUrl points to a copy of the file written under the
        /// downloads folder.
        /// </summary>
        public class AttachmentViewModel
        {
            public string Id { get; set; }
            public string FileName { get; set; }
            public long FileSize { get; set; }
            public string FileType { get; set; }
            public string FileUrl { get; set; }
        }

        /// <summary>
        /// Returns one page of a conversation's messages for a caller who belongs to it, marking
        /// the conversation read first. Messages come back oldest first, each with the sender's
        /// photo URL and attachment links.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<MessageViewModel> GetConversationMessages(string conversationId, int offset = 0, int pageSize = 50)
        {
            // An unparsable id, a missing session and a non-member all give the same empty list,
            // so the client cannot tell these cases from an empty conversation.
            if (!Guid.TryParse(conversationId, out Guid conversationIdGuid))
            {
                return new List<MessageViewModel>();
            }
            
            var timeTrackLogic = HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
            if (timeTrackLogic == null || timeTrackLogic.Logic == null)
            {
                return new List<MessageViewModel>();
            }

            Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
            bool isInConversation = timeTrackLogic.Logic.ChatRepository.IsUserInConversation(conversationIdGuid, currentEmployeeId);
            if (!isInConversation)
            {
                return new List<MessageViewModel>();
            }

            // Runs on every call, including calls with a non-zero offset that load older pages.
            timeTrackLogic.Logic.ChatRepository.MarkAllConversationMessagesAsRead(conversationIdGuid, currentEmployeeId);
            
            // offset and pageSize go straight to the repository. The sort on the next line sets
            // the final order by SendDate ascending, whatever order the repository returns.
            var raw = timeTrackLogic.Logic.ChatRepository.GetChatConversationMessages(conversationIdGuid, offset, pageSize, currentEmployeeId);
            var ordered = raw?.OrderBy(m => m.SendDate).ToList();
            var viewList = new List<MessageViewModel>();
            
            foreach (var m in ordered)
            {
                // For each sender, try to resolve employee photo url
                string photoUrl = timeTrackLogic.GetEmployeePhotoUrl(timeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == m.IdEmployeeWhoSent));

                // Check if this message has attachments by querying the database
                var attachmentsList = new List<AttachmentViewModel>();
                // The whole attachment step for one message is wrapped here, so an error while
                // reading or writing files leaves that message with the attachments gathered so
                // far. The message itself is still added.
                try {
                    var dbAttachments = timeTrackLogic.Logic.ChatRepository.GetChatMessageAttachments(m.Id);
                    if (dbAttachments != null && dbAttachments.Count > 0)
                    {
                        foreach (var att in dbAttachments)
                        {
                            string savedFilePath = Path.Combine(timeTrackLogic.DownloadsPath, "Chat", att.Id.ToString(), att.FileName);
                            FileHelper.EnsureDirectoryExists(savedFilePath);
                            
                            FileInfo fileInfoSaved = new FileInfo(savedFilePath);
                            // The bytes are written only when the file is missing, so later
                            // fetches reuse the copy already on disk instead of writing it again.
                            if (!fileInfoSaved.Exists)
                            {
                                File.WriteAllBytes(savedFilePath, att.FileBytes);
                            }

                            // Builds the public link from DownloadsUrl with forward slashes,
                            // matching the folder layout used for the disk path above.
                            string fileUrl = timeTrackLogic.DownloadsUrl + "Chat/" + att.Id.ToString() + "/" + att.FileName;

                            attachmentsList.Add(new AttachmentViewModel
                            {
                                Id = att.Id.ToString(),
                                FileName = att.FileName,
                                FileSize = att.FileSize,
                                FileType = att.FileType,
                                FileUrl = fileUrl
                            });
                        }
                    }
                } catch (Exception) { }

                viewList.Add(new MessageViewModel
                {
                    Id = m.Id.ToString(),
                    IdEmployeeWhoSent = m.IdEmployeeWhoSent.ToString(),
                    SenderName = m.SenderName,
                    Content = m.Content,
                    SendDate = m.SendDate,
                    WasRead = m.WasRead,
                    Mine = m.IdEmployeeWhoSent == timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                    SenderPhotoUrl = photoUrl,
                    Attachments = attachmentsList
                });
            }

            return viewList;
        }

        /// <summary>
        /// Saves a text message and then attaches files chosen earlier from the session dictionary
        /// "ChatTempAttachments". Returns true once the message is saved, even if some attachment
        /// ids are not found. Any exception gives false.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool SendMessage(string conversationId, string messageText, List<string> attachmentIds)
        {
            try
            {
                if (string.IsNullOrEmpty(conversationId)) return false;
                
                var timeTrackLogic = HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
                if (timeTrackLogic == null || timeTrackLogic.Logic == null) return false;
                if (!Guid.TryParse(conversationId, out Guid conversationIdGuid)) return false;

                Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
                bool isInConversation = timeTrackLogic.Logic.ChatRepository.IsUserInConversation(conversationIdGuid, currentEmployeeId);
                if (!isInConversation) return false;

                // Save message first
                Guid messageId = timeTrackLogic.Logic.ChatRepository.SaveChatMessage(conversationIdGuid, currentEmployeeId, messageText);
                
                // The message must be saved first because each attachment is stored against the
                // returned messageId.
                var tempAttachments = HttpContext.Current.Session["ChatTempAttachments"];
                if (tempAttachments != null && attachmentIds != null)
                {
                    // The dictionary's value type is not fixed here, so values are read through
                    // reflection by property name. A missing property reads as null, or as 0 for
                    // Size.
                    var attachmentsDict = tempAttachments as System.Collections.IDictionary;
                    if (attachmentsDict != null)
                    {
                        foreach (var attId in attachmentIds)
                        {
                            // Ids not present in the dictionary are skipped silently.
                            if (attachmentsDict.Contains(attId))
                            {
                                var attDetails = attachmentsDict[attId];
                                var attType = attDetails.GetType();
                                string fileName = attType.GetProperty("FileName")?.GetValue(attDetails, null) as string;
                                byte[] bytes = attType.GetProperty("Bytes")?.GetValue(attDetails, null) as byte[];
                                int size = 0;
                                var sizeObj = attType.GetProperty("Size")?.GetValue(attDetails, null);
                                if (sizeObj != null) size = Convert.ToInt32(sizeObj);
                                string contentType = attType.GetProperty("ContentType")?.GetValue(attDetails, null) as string;

                                // An entry is removed from the session only after it has been
                                // stored, so it cannot be attached to a second message. Entries
                                // without bytes or a file name stay in the dictionary.
                                if (bytes != null && fileName != null)
                                {
                                    timeTrackLogic.Logic.ChatRepository.SaveChatAttachment(messageId, fileName, bytes, size, contentType);
                                    attachmentsDict.Remove(attId);
                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the id of the caller's one-to-one conversation with the given employee, creating
        /// one if none exists. Returns an empty string when there is no session, the id cannot be
        /// parsed or the repository throws.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string FindOrCreatePrivateConversation(string employeeId)
        {
            try
            {
                var timeTrackLogic = HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
                if (timeTrackLogic == null || timeTrackLogic.Logic == null) return string.Empty;

                Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
                if (!Guid.TryParse(employeeId, out Guid targetEmployeeId)) return string.Empty;

                // Check if a private conversation already exists between current user and target employee
                var userConversations = timeTrackLogic.Logic.ChatRepository.GetChatConversationsByEmployee(currentEmployeeId);
                if (userConversations != null)
                {
                    // Scans the caller's conversations in order and makes one participant query
                    // for each non-group conversation. The first match wins.
                    foreach (var conv in userConversations)
                    {
                        if (!conv.ChatConversation.IsGroup)
                        {
                            var participants = timeTrackLogic.Logic.ChatRepository.GetChatConversationParticipants(conv.ChatConversation.Id);
                            // A match needs exactly two participants, one of whom is the target.
                            // For example, a non-group conversation with the caller, the target
                            // and a third person is not reused.
                            if (participants != null && participants.Count == 2)
                            {
                                if (participants.Any(p => p.IdEmployee == targetEmployeeId))
                                {
                                    return conv.ChatConversation.Id.ToString();
                                }
                            }
                        }
                    }
                }

                // If none exists, create a new private conversation
                string convName = string.Empty;
                var targetEmployee = timeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == targetEmployeeId);
                // The new conversation is named "<caller name> - <target name>". If the target is
                // not in the employees table, a fixed fallback name is used instead.
                if (targetEmployee != null)
                {
                    convName = $"{timeTrackLogic.Logic.EmployeeDetails.Employee.Name} - {targetEmployee.Name}";
                }
                else
                {
                    convName = "Conversa Privada";
                }

                Guid newConvId = timeTrackLogic.Logic.ChatRepository.CreatePrivateConversation(convName, currentEmployeeId, targetEmployeeId);
                return newConvId.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lists the caller's conversations for the sidebar with name, last message text, date,
        /// unread count and photo. The list is sorted newest first.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<ConversationSummary> GetUserConversations()
        {
            List<ConversationSummary> resultList = new List<ConversationSummary>();
            try
            {
                var timeTrackLogic = HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
                if (timeTrackLogic == null || timeTrackLogic.Logic == null) return resultList;

                Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
                var conversations = timeTrackLogic.Logic.ChatRepository.GetChatConversationsByEmployee(currentEmployeeId);

                if (conversations == null) return resultList;

                foreach (var conv in conversations)
                {
                    var c = conv.ChatConversation;
                    string convName = c.Name;
                    // Default picture for groups. Private conversations replace it below with the
                    // other employee's photo.
                    string photoUrl = "../Content/Images/svg/chat/chat_foto_grupo.svg";
                    
                    if (!c.IsGroup)
                    {
                        // For a private conversation, the other employee's current name is shown.
                        // The stored conversation name is kept only when that employee is not
                        // found.
                        var emp = timeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == conv.EmployeeOther.IdEmployees);
                        photoUrl = timeTrackLogic.GetEmployeePhotoUrl(emp);
                        convName = emp?.Name ?? convName;
                    }

                    string lastMessageContent = conv.LastChatMessage != null ? conv.LastChatMessage.Content : string.Empty;
                    DateTime? lastDate = c.LastMessageAt;

                    resultList.Add(new ConversationSummary
                    {
                        Id = c.Id.ToString(),
                        Name = convName,
                        Content = lastMessageContent,
                        Date = lastDate.HasValue ? lastDate.Value.ToString("dd/MM/yyyy") : string.Empty,
                        Unread = c.UnreadCount,
                        Photo = photoUrl,
                        IsGroup = c.IsGroup
                    });
                }

                // Sorts by parsing the formatted date text back with DateTime.TryParse, which uses
                // the current culture. Entries that fail to parse, including empty dates, get
                // DateTime.MinValue and go to the end.
                return resultList.OrderByDescending(c => DateTime.TryParse(c.date, out DateTime d) ? d : DateTime.MinValue).ToList();
            }
            catch
            {
            }
            // Reached after an exception: the conversations built before the failure are returned
            // in their original, unsorted order.
            return resultList;
        }

        /// <summary>
        /// Creates a group conversation named groupName and returns its id as a string. A blank
        /// name, a null or empty list, a missing session or a repository exception gives an empty
        /// string.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string CreateGroupConversation(string groupName, List<string> employeeIds)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(groupName) || employeeIds == null || employeeIds.Count == 0)
                    return string.Empty;

                var timeTrackLogic = HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
                if (timeTrackLogic == null || timeTrackLogic.Logic == null)
                    return string.Empty;

                Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;

                List<Guid> participantGuids = new List<Guid>();
                // Unparsable ids are dropped without error. For example, ["abc", G1] becomes [G1],
                // then [G1, caller] after the step below.
                foreach (var idStr in employeeIds)
                {
                    if (Guid.TryParse(idStr, out Guid g))
                    {
                        participantGuids.Add(g);
                    }
                }

                // Ensure current user is included
                if (!participantGuids.Contains(currentEmployeeId))
                {
                    participantGuids.Add(currentEmployeeId);
                }

                Guid newConversationId = timeTrackLogic.Logic.ChatRepository.CreateGroupConversation(groupName, currentEmployeeId, participantGuids);
                return newConversationId.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A participant entry as sent to the client.
        /// </summary>
        public class ParticipantViewModel
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Lists a conversation's participants for a caller who belongs to it. Any error gives an
        /// empty list.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<ParticipantViewModel> GetConversationParticipants(string conversationId)
        {
            List<ParticipantViewModel> participantsList = new List<ParticipantViewModel>();
            try
            {
                var timeTrackLogic = HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
                if (timeTrackLogic == null || timeTrackLogic.Logic == null) return participantsList;

                if (!Guid.TryParse(conversationId, out Guid convGuid)) return participantsList;

                Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
                bool isInConversation = timeTrackLogic.Logic.ChatRepository.IsUserInConversation(convGuid, currentEmployeeId);
                if (!isInConversation) return participantsList;

                var participants = timeTrackLogic.Logic.ChatRepository.GetChatConversationParticipants(convGuid);
                foreach (var p in participants)
                {
                    var emp = timeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == p.IdEmployee);
                    participantsList.Add(new ParticipantViewModel
                    {
                        Id = p.IdEmployee.ToString(),
                        Name = emp?.Name ?? p.ParticipantName
                    });
                }
            }
            catch { }
            return participantsList;
        }

        /// <summary>
        /// Makes the participant set of a conversation match employeeIds and renames it when
        /// groupName is not blank. Each change posts a notice message. Earlier changes are not
        /// undone if a later step throws; the method then returns false.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool UpdateConversationParticipants(string conversationId, string groupName, List<string> employeeIds)
        {
            try
            {
                var timeTrackLogic = System.Web.HttpContext.Current.Session["timeTrackLogic"] as TimeTrack;
                if (timeTrackLogic == null || timeTrackLogic.Logic == null) return false;

                Guid currentEmployeeId = timeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees;
                if (!Guid.TryParse(conversationId, out Guid convGuid)) return false;

                bool isInConversation = timeTrackLogic.Logic.ChatRepository.IsUserInConversation(convGuid, currentEmployeeId);
                if (!isInConversation) return false;

                // Compute old participants
                var oldParticipantsList = timeTrackLogic.Logic.ChatRepository.GetChatConversationParticipants(convGuid)
                    .Select(p => p.IdEmployee)
                    .ToList();

                List<Guid> newParticipantsList = new List<Guid>();
                // A null employeeIds counts as an empty list. After the caller is added, the
                // target set is just the caller, so every other participant is removed.
                foreach (var idStr in employeeIds ?? new List<string>())
                {
                    if (Guid.TryParse(idStr, out Guid g))
                    {
                        newParticipantsList.Add(g);
                    }
                }

                // Ensure current user remains in participants
                if (!newParticipantsList.Contains(currentEmployeeId))
                {
                    newParticipantsList.Add(currentEmployeeId);
                }

                // Calculate differences
                var toAddList = newParticipantsList.Except(oldParticipantsList).ToList();
                var toRemoveList = oldParticipantsList.Except(newParticipantsList).ToList();

                // Add new participants & system messages
                foreach (var add in toAddList)
                {
                    // The third argument is passed as false for every employee added here.
                    timeTrackLogic.Logic.ChatRepository.AddParticipantToConversation(convGuid, add, false);
                    var emp = timeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == add);
                    if (emp != null)
                    {
                        // The notice is saved as an ordinary message sent by the caller. It is
                        // posted only when the employee is found in the employees table.
                        string sysMessage = (emp?.Name ?? "Utilizador") + " foi adicionado ao grupo";
                        timeTrackLogic.Logic.ChatRepository.SaveChatMessage(convGuid, currentEmployeeId, sysMessage);
                    }
                }

                // Remove participants & system messages
                foreach (var rem in toRemoveList)
                {
                    // Keeps the caller in the conversation even if they appear in the removal set.
                    if (rem != currentEmployeeId)
                    {
                        timeTrackLogic.Logic.ChatRepository.RemoveParticipantFromConversation(convGuid, rem);
                        var emp = timeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == rem);
                        if (emp != null)
                        {
                            string sysMessage = (emp?.Name ?? "Utilizador") + " foi removido do grupo";
                            timeTrackLogic.Logic.ChatRepository.SaveChatMessage(convGuid, currentEmployeeId, sysMessage);
                        }
                    }
                }

                // Update group name
                if (!string.IsNullOrWhiteSpace(groupName))
                {
                    // The rename goes through the generic CrudService rather than ChatRepository.
                    // It is skipped if the conversation record cannot be loaded.
                    var convDto = timeTrackLogic.Logic.CrudService.Get<track.domain.Entities.ChatConversationDto>(convGuid);
                    if (convDto != null)
                    {
                        convDto.Name = groupName;
                        timeTrackLogic.Logic.CrudService.Update<track.domain.Entities.ChatConversationDto>(convDto);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// One row of the conversation list. Each property is repeated as a camelCase read-only
        /// property with the same value, and GetUserConversations sorts on date.
        /// </summary>
        public class ConversationSummary
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Content { get; set; }
            public string Date { get; set; }
            public int Unread { get; set; }
            public string Photo { get; set; }
            public bool IsGroup { get; set; }

            public string id => Id;
            public string name => Name;
            public string content => Content;
            public string date => Date;
            public int unread => Unread;
            public string photo => Photo;
            public bool isGroup => IsGroup;
        }
    }
}
