/*
 * Maps Gates rows that hold only a Guid key plus the EntityBase row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Gates")]
    public class GateDto : EntityBase
    {
        [Key]
        public Guid IdGates { get; set; }
    }
}
