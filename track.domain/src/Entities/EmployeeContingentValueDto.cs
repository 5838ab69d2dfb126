/*
 * EmployeesContingentValues row with float day and hour balances for a start-to-end range. Besides
 * its IdEmployeesContingent, it stores the contingent and employee Guids directly, so lookups by
 * employee need no join.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesContingentValues")]
    public class EmployeeContingentValueDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesContingentValues { get; set; }
        public float BalanceDays { get; set; }
        public float BalanceHours { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployeesContingent { get; set; }
        public Guid IdContingent { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
