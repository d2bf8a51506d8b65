/*
 * Holds one row of the ChatAttachments table: a file kept as raw bytes with its name, type and int
 * size. It is tied to a message through IdChatMessages.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ChatAttachments")]
    public class ChatAttachmentDto
    {
        [Key]
        public Guid Id { get; set; }
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        public int FileSize { get; set; }
        public string FileType { get; set; }
        public Guid IdChatMessages { get; set; }
    }
}
