/*
 * Maps the CanteenMovements table; only the Guid key IdCanteenMovements is declared on the class
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CanteenMovements")]
    public class CanteenMovementDto : EntityBase
    {
        [Key]
        public Guid IdCanteenMovements { get; set; }
    }
}
