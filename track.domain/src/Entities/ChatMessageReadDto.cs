/*
 * Maps the ChatMessageReads table, pairing a message id with an employee id under its own Guid
 * key; no read time is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ChatMessageReads")]
    public class ChatMessageReadDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public Guid IdChatMessages { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
