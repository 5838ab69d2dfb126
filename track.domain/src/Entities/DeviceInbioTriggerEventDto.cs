/*
 * Entity for the DeviceInbioTriggerEvents table, carrying only its Guid primary key besides the
 * inherited EntityBase members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceInbioTriggerEvents")]
    public class DeviceInbioTriggerEventDto : EntityBase
    {
        [Key]
        public Guid IdDeviceInbioTriggerEvents { get; set; }
    }
}
