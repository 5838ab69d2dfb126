/*
 * Maps VacationEnhancementRules rows: an IsActive flag, a decimal MaxAbsences and an integer
 * NumberDaysToAdd. Absences may therefore be fractional, while added days are whole.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VacationEnhancementRules")]
    public class VacationEnhancementRuleDto : EntityBase
    {
        [Key]
        public Guid IdVacationEnhancementRules { get; set; }
        public bool IsActive { get; set; }
        public decimal MaxAbsences { get; set; }
        public int NumberDaysToAdd { get; set; }
    }
}
