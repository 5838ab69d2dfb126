/*
 * Maps one row of the EmployeesParameters table: a Name and Value text pair tied to an employee
 * id, plus the nullable row times inherited from EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesParameters")]
    public class EmployeeParameterDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesParameters { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
