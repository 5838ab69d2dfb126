/*
 * Entity for the Doors table, declaring only a Guid primary key over EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Doors")]
    public class DoorDto : EntityBase
    {
        [Key]
        public Guid IdDoors { get; set; }
    }
}
