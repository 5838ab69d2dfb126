/*
 * EmployeesAlerts table row: under its own Guid key, it pairs one alert Guid with one employee
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesAlerts")]
    public class EmployeeAlertDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesAlerts { get; set; }
        public Guid IdAlerts { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
