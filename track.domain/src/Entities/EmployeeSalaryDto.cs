/*
 * Maps an EmployeesSalary row: a salary Value for an employee on a given Date, tagged with a
 * salary type id; Value is held as text, not as a number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesSalary")]
    public class EmployeeSalaryDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesSalary { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime Date { get; set; }
        public string Value { get; set; }
        public Guid IdSalaryType { get; set; }
    }
}
