/*
 * Maps the Relaies table to an entity that declares only a Guid key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Relaies")]
    public class RelayDto : EntityBase
    {
        [Key]
        public Guid IdRelaies { get; set; }
    }
}
