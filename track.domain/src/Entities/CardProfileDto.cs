/*
 * Maps the CardProfiles table; only the Guid key IdCardProfiles is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CardProfiles")]
    public class CardProfileDto : EntityBase
    {
        [Key]
        public Guid IdCardProfiles { get; set; }
    }
}
