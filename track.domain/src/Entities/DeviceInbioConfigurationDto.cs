/*
 * DeviceInbioConfigurations row with a Guid key, door name and door number strings, and an
 * IdDevices Guid. Because the door number is text, any comparison or ordering on it is textual.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceInbioConfigurations")]
    public class DeviceInbioConfigurationDto : EntityBase
    {
        [Key]
        public Guid IdDeviceInbioConfigurations { get; set; }
        public string DoorName { get; set; }
        public string DoorNumber { get; set; }
        public Guid IdDevices { get; set; }
    }
}
