/*
 * Maps the CostCenter table with a Guid key, a Code string and a Name, the Code being a separate
 * column from the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CostCenter")]
    public class CostCenterDto : EntityBase
    {
        [Key]
        public Guid IdCostCenter { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
