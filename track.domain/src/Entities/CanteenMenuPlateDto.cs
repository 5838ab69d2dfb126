/*
 * Maps the CanteenMenuPlates table; only the Guid key IdCanteenMenuPlates is declared on the class
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CanteenMenuPlates")]
    public class CanteenMenuPlateDto : EntityBase
    {
        [Key]
        public Guid IdCanteenMenuPlates { get; set; }
    }
}
