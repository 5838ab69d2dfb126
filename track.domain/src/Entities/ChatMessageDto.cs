/*
 * Maps the ChatMessages table: each row holds one message's Content, sender and SendDate within a
 * conversation; attachments and reads point back through IdChatMessages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ChatMessages")]
    public class ChatMessageDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public Guid IdChatConversations { get; set; }
        public Guid IdEmployeeWhoSent { get; set; }
        public string Content { get; set; }
        public DateTime SendDate { get; set; }
    }
}
