/*
 * Maps the ChatAttachments table: a file's bytes, name, type and size are stored in the row
 * itself, tied to a message through IdChatMessages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ChatAttachments")]
    public class ChatAttachmentDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// FileSize is an int, so it tops out at 2,147,483,647, and it is set separately from
        /// FileBytes.
        /// </summary>
        public int FileSize { get; set; }
        public string FileType { get; set; }
        public Guid IdChatMessages { get; set; }
    }
}
