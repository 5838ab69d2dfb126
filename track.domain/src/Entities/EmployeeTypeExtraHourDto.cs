/*
 * Maps an EmployeesTypeExtraHours row that assigns an extra-hour type id to an employee id, with a
 * code, a description, a StartTime to EndTime window, NumberHours, and IsByPeriod and IsNew flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesTypeExtraHours")]
    public class EmployeeTypeExtraHourDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesTypeExtraHours { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Factor is a decimal, so values such as 1.5 stay exact instead of picking up binary
        /// floating-point rounding.
        /// </summary>
        public decimal Factor { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        public bool IsByPeriod { get; set; }
        public bool IsNew { get; set; }
        public int NumberHours { get; set; }
        public DateTime StartTime { get; set; }
    }
}
