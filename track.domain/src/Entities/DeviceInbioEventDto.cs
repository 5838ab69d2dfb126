/*
 * Entity bound to the DeviceInbioEvents table, declaring only a Guid primary key on top of
 * EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceInbioEvents")]
    public class DeviceInbioEventDto : EntityBase
    {
        [Key]
        public Guid IdDeviceInbioEvents { get; set; }
    }
}
