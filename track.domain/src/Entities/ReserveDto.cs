/*
 * Maps the Reserves table to an entity that declares only a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Reserves")]
    public class ReserveDto : EntityBase
    {
        [Key]
        public Guid IdReserves { get; set; }
    }
}
