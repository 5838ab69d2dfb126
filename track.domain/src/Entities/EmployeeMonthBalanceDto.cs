/*
 * EmployeesMonthBalance row holding one integer Balance for an employee in a given Month and Year.
 * Both are plain ints, so their numbering is set by whatever code writes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesMonthBalance")]
    public class EmployeeMonthBalanceDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesMonthBalance { get; set; }
        public int Balance { get; set; }
        public Guid IdEmployees { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
