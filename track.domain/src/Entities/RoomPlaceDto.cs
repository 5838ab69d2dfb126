/*
 * Maps the RoomPlaces table to an entity that declares only a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("RoomPlaces")]
    public class RoomPlaceDto : EntityBase
    {
        [Key]
        public Guid IdRoomPlaces { get; set; }
    }
}
