/*
 * Row of the DeviceTypeModels table, holding a Guid primary key and a Name string, with other
 * members from EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceTypeModels")]
    public class DeviceTypeModelDto : EntityBase
    {
        [Key]
        public Guid IdDeviceTypeModels { get; set; }
        public string Name { get; set; }
    }
}
