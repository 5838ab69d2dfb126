/*
 * Maps the ConstructionDevices table; only the Guid key IdConstructionDevices is declared on the
 * class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ConstructionDevices")]
    public class ConstructionDeviceDto : EntityBase
    {
        [Key]
        public Guid IdConstructionDevices { get; set; }
    }
}
