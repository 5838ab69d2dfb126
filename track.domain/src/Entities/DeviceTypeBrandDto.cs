/*
 * Row of the DeviceTypeBrands table, holding a Guid primary key and a Name string, with further
 * members inherited from EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceTypeBrands")]
    public class DeviceTypeBrandDto : EntityBase
    {
        [Key]
        public Guid IdDeviceTypeBrands { get; set; }
        public string Name { get; set; }
    }
}
