/*
 * Maps the CommandsDevices table: each row records a Command string and its Description for a
 * device (IdDevices) and a user (IdUsers), with IdCommandsDevicesType giving its type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CommandsDevices")]
    public class CommandsDeviceDto : EntityBase
    {
        [Key]
        public Guid IdCommandsDevices { get; set; }
        public string Command { get; set; }
        public string Description { get; set; }
        public Guid IdCommandsDevicesType { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdUsers { get; set; }
    }
}
