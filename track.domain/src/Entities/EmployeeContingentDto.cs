/*
 * EmployeesContingent row assigning a contingent to an employee between start and end dates. It
 * holds integer CalcValues and Period and a float FixedValue; a float keeps roughly seven
 * significant digits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesContingent")]
    public class EmployeeContingentDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesContingent { get; set; }
        public int CalcValues { get; set; }
        public DateTime EndDate { get; set; }
        public float FixedValue { get; set; }
        public Guid IdContingent { get; set; }
        public Guid IdEmployees { get; set; }
        public int Period { get; set; }
        public DateTime StartDate { get; set; }
    }
}
