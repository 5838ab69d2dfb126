/*
 * EmployeesNotAllowVacations row tying an employee Guid to one StartDate to EndDate period. Each
 * row has its own Guid key, so one employee can have several such periods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesNotAllowVacations")]
    public class EmployeeNotAllowVacationDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesNotAllowVacations { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
