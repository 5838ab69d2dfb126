/*
 * Entity bound to the DeviceOpenTimeZones table; the only column it declares is a Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceOpenTimeZones")]
    public class DeviceOpenTimeZoneDto : EntityBase
    {
        [Key]
        public Guid IdDeviceOpenTimeZones { get; set; }
    }
}
