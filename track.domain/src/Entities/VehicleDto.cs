/*
 * Entity for the Vehicles table whose own members are just the Guid primary key IdVehicles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Vehicles")]
    public class VehicleDto : EntityBase
    {
        [Key]
        public Guid IdVehicles { get; set; }
    }
}
