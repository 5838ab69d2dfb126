/*
 * Entity for the DeviceInbioMultiCards table; its single declared column is the Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceInbioMultiCards")]
    public class DeviceInbioMultiCardDto : EntityBase
    {
        [Key]
        public Guid IdDeviceInbioMultiCards { get; set; }
    }
}
