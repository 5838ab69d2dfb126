/*
 * Maps the NGDispensers table to an entity that declares only a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("NGDispensers")]
    public class NGDispenserDto : EntityBase
    {
        [Key]
        public Guid IdNGDispensers { get; set; }
    }
}
