/*
 * Maps FactoryRegisterVehicles rows that hold only a Guid key alongside the row times from
 * EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FactoryRegisterVehicles")]
    public class FactoryRegisterVehicleDto : EntityBase
    {
        [Key]
        public Guid IdFactoryRegisterVehicles { get; set; }
    }
}
