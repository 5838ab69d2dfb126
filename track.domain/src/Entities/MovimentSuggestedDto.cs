/*
 * Maps the MovimentSuggesteds table to an entity that declares nothing beyond its Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MovimentSuggesteds")]
    public class MovimentSuggestedDto : EntityBase
    {
        [Key]
        public Guid IdMovimentSuggesteds { get; set; }
    }
}
