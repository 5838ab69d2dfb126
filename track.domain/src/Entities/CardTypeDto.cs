/*
 * Maps the CardTypes table; only the Guid key IdCardTypes is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CardTypes")]
    public class CardTypeDto : EntityBase
    {
        [Key]
        public Guid IdCardTypes { get; set; }
    }
}
