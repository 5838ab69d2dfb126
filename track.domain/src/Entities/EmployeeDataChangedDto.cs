/*
 * EmployeesDataChanged row recording a change to one named employee field. It holds the old and
 * new values as strings, a user Guid and an Approved flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesDataChanged")]
    public class EmployeeDataChangedDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesDataChanged { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string OldValue { get; set; }
        public string Value { get; set; }
        public bool Approved { get; set; }
        public Guid IdUsers { get; set; }
    }
}
