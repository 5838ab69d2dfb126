/*
 * Entity bound to the DoorSounds table, with its Guid primary key as its only column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DoorSounds")]
    public class DoorSoundDto : EntityBase
    {
        [Key]
        public Guid IdDoorSounds { get; set; }
    }
}
