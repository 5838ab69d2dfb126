/*
 * Entity for the SpaceDevices table whose own members are just the Guid primary key
 * IdSpaceDevices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SpaceDevices")]
    public class SpaceDeviceDto : EntityBase
    {
        [Key]
        public Guid IdSpaceDevices { get; set; }
    }
}
