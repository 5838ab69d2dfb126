/*
 * EmployeesCostCenter table row: under its own Guid key, it pairs one cost center Guid with one
 * employee Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesCostCenter")]
    public class EmployeeCostCenterDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesCostCenter { get; set; }
        public Guid IdCostCenter { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
