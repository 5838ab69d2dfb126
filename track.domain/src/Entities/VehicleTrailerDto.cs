/*
 * Maps rows of the VehicleTrailers table, declaring only IdVehicleTrailers as the Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VehicleTrailers")]
    public class VehicleTrailerDto : EntityBase
    {
        [Key]
        public Guid IdVehicleTrailers { get; set; }
    }
}
