/*
 * EmployeeCareerFunction row tying an employee to a career function and a contract over a start
 * and end date. Both dates are non-nullable, so every row has an end date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeCareerFunction")]
    public class EmployeeCareerFunctionDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeCareerFunction { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdContract { get; set; }
    }
}
