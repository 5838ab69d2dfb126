/*
 * Maps EmployeesTaskManagement rows, a link table joining an employee id to a task management id
 * under its own Guid key, plus the EntityBase row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesTaskManagement")]
    public class EmployeeTaskManagementDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesTaskManagement { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTaskManagement { get; set; }
    }
}
