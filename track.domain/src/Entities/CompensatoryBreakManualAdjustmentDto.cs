/*
 * Maps the CompensatoryBreakManualAdjustments table; only the Guid key
 * IdCompensatoryBreakManualAdjustments is declared on the class itself, on top of EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CompensatoryBreakManualAdjustments")]
    public class CompensatoryBreakManualAdjustmentDto : EntityBase
    {
        [Key]
        public Guid IdCompensatoryBreakManualAdjustments { get; set; }
    }
}
