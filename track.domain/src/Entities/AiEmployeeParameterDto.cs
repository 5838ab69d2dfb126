/*
 * Maps the AiEmployeeParameters table, holding per-employee limits on consecutive work and off
 * days for a period from StartDate to an optional EndDate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AiEmployeeParameters")]
    public class AiEmployeeParameterDto : EntityBase
    {
        [Key]
        public Guid IdAiEmployeeParameters { get; set; }
        /// <summary>
        /// AllowedDays is a plain string; this class does not fix its format.
        /// </summary>
        public string AllowedDays { get; set; }
        public DateTime? EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public int MaxConsecutiveOffDays { get; set; }
        public int MaxConsecutiveWorkDays { get; set; }
        public int MinConsecutiveWorkDays { get; set; }
        public DateTime StartDate { get; set; }
    }
}
