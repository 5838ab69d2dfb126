/*
 * Maps an EmployeeWorkRegime row for one employee id: a span from StartDate to an optional
 * EndDate, described by an integer NumberDays and an integer PeriodType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeWorkRegime")]
    public class EmployeeWorkRegimeDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeWorkRegime { get; set; }
        public DateTime? EndDate { get; set; }
        public int NumberDays { get; set; }
        public int PeriodType { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
