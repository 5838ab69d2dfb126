/*
 * Maps the CanteenPlates table as a Guid key plus a Name column, with no other members declared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CanteenPlates")]
    public class CanteenPlateDto : EntityBase
    {
        [Key]
        public Guid IdCanteenPlates { get; set; }
        public string Name { get; set; }
    }
}
