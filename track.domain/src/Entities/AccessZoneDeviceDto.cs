/*
 * Maps the AccessZonesDevices link table, pairing an IdAccessZones with an IdDevices under its own
 * Guid key rather than a composite of the two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AccessZonesDevices")]
    public class AccessZoneDeviceDto : EntityBase
    {
        [Key]
        public Guid IdAccessZonesDevices { get; set; }
        public Guid IdAccessZones { get; set; }
        public Guid IdDevices { get; set; }
    }
}
