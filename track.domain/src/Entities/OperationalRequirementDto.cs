/*
 * Maps the OperationalRequirements table to an entity with a Guid primary key and a single name
 * string column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("OperationalRequirements")]
    public class OperationalRequirementDto : EntityBase
    {
        [Key]
        public Guid IdOperationalRequirements { get; set; }
        public string Name { get; set; }
    }
}
