/*
 * Entity bound to the DeviceAuthenticationTypes table; apart from EntityBase members it declares
 * only its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceAuthenticationTypes")]
    public class DeviceAuthenticationTypeDto : EntityBase
    {
        [Key]
        public Guid IdDeviceAuthenticationTypes { get; set; }
    }
}
