/*
 * Devices table row. It holds a Guid key, code, name and location strings, and an Enable flag. It
 * also has integer Number and SerialNumber values, two cost-center Guids, and a Type stored as a
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Devices")]
    public class DeviceDto : EntityBase
    {
        [Key]
        public Guid IdDevices { get; set; }
        public string Code { get; set; }
        public bool Enable { get; set; }
        public Guid IdCostCenter { get; set; }
        public Guid IdCostCenterAffectation { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public Guid Type { get; set; }
        public string Location { get; set; }
        public int SerialNumber { get; set; }
    }
}
