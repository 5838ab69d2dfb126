/*
 * Maps the ChatConversationParticipants table: each row links an IdEmployee to an
 * IdChatConversations conversation, with an IsAdmin flag and a non-nullable JoinDate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ChatConversationParticipants")]
    public class ChatConversationParticipantDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public Guid IdChatConversations { get; set; }
        public Guid IdEmployee { get; set; }
        public bool IsAdmin { get; set; }
        public DateTime JoinDate { get; set; }
    }
}
