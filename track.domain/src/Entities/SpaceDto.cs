/*
 * Entity mapped to the Spaces table, declaring only IdSpaces as its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Spaces")]
    public class SpaceDto : EntityBase
    {
        [Key]
        public Guid IdSpaces { get; set; }
    }
}
