/*
 * DeviceTypes table row made of a Guid primary key and a Name string, plus whatever EntityBase
 * provides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceTypes")]
    public class DeviceTypeDto : EntityBase
    {
        [Key]
        public Guid IdDeviceTypes { get; set; }
        public string Name { get; set; }
    }
}
