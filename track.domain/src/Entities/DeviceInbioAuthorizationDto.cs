/*
 * Entity for the DeviceInbioAuthorizations table that declares nothing beyond its Guid primary key
 * and the EntityBase members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceInbioAuthorizations")]
    public class DeviceInbioAuthorizationDto : EntityBase
    {
        [Key]
        public Guid IdDeviceInbioAuthorizations { get; set; }
    }
}
