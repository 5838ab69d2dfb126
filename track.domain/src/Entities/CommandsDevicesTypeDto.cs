/*
 * Maps the CommandsDevicesTypes table as a Guid key plus a Name; CommandsDeviceDto holds a
 * matching IdCommandsDevicesType column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CommandsDevicesTypes")]
    public class CommandsDevicesTypeDto : EntityBase
    {
        [Key]
        public Guid IdCommandsDevicesTypes { get; set; }
        public string Name { get; set; }
    }
}
