/*
 * Maps the ConstructionCostCenters table; only the Guid key IdConstructionCostCenters is declared
 * on the class itself, on top of EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ConstructionCostCenters")]
    public class ConstructionCostCenterDto : EntityBase
    {
        [Key]
        public Guid IdConstructionCostCenters { get; set; }
    }
}
