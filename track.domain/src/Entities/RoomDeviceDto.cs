/*
 * Maps the RoomDevices table to an entity that declares only a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("RoomDevices")]
    public class RoomDeviceDto : EntityBase
    {
        [Key]
        public Guid IdRoomDevices { get; set; }
    }
}
