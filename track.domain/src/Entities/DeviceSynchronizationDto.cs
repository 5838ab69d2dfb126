/*
 * Entity for the DeviceSynchronizations table; it declares nothing beyond its Guid primary key and
 * the EntityBase members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceSynchronizations")]
    public class DeviceSynchronizationDto : EntityBase
    {
        [Key]
        public Guid IdDeviceSynchronizations { get; set; }
    }
}
