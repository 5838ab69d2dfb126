/*
 * Maps the ChatConversations table with the creating employee, an IsGroup flag, a Name and
 * LastMessageAt; participants and messages sit in their own tables under IdChatConversations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ChatConversations")]
    public class ChatConversationDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public Guid IdEmployeeWhoCreated { get; set; }
        public bool IsGroup { get; set; }
        public DateTime LastMessageAt { get; set; }
        public string Name { get; set; }
    }
}
