/*
 * EmployeesPackageHours row giving an employee Guid a Name and a Value, both strings, so any
 * numeric use of Value needs parsing by the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesPackageHours")]
    public class EmployeePackageHourDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesPackageHours { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
