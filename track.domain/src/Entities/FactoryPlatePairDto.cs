/*
 * Maps FactoryPlatePairs rows keyed by a Guid, with no other columns beyond the EntityBase row
 * times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FactoryPlatePairs")]
    public class FactoryPlatePairDto : EntityBase
    {
        [Key]
        public Guid IdFactoryPlatePairs { get; set; }
    }
}
