/*
 * Entity for the DeviceRestrictTimeZones table; apart from EntityBase it declares only its Guid
 * primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceRestrictTimeZones")]
    public class DeviceRestrictTimeZoneDto : EntityBase
    {
        [Key]
        public Guid IdDeviceRestrictTimeZones { get; set; }
    }
}
