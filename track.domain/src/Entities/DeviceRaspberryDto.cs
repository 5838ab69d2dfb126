/*
 * Entity for the DeviceRaspberries table, whose single declared member is the Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceRaspberries")]
    public class DeviceRaspberryDto : EntityBase
    {
        [Key]
        public Guid IdDeviceRaspberries { get; set; }
    }
}
