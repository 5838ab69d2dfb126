/*
 * Entity for the DoorTypes table, whose single declared column is a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DoorTypes")]
    public class DoorTypeDto : EntityBase
    {
        [Key]
        public Guid IdDoorTypes { get; set; }
    }
}
