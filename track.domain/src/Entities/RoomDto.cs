/*
 * Maps the Rooms table to an entity that declares only a Guid key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Rooms")]
    public class RoomDto : EntityBase
    {
        [Key]
        public Guid IdRooms { get; set; }
    }
}
