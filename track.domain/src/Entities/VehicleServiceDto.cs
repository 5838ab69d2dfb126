/*
 * Maps rows of the VehicleServices table, declaring only IdVehicleServices as the Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VehicleServices")]
    public class VehicleServiceDto : EntityBase
    {
        [Key]
        public Guid IdVehicleServices { get; set; }
    }
}
