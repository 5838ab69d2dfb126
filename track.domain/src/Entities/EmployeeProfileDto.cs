/*
 * Maps an EmployeeProfile row linking an employee id to a profile id over a span from DataInit to
 * DataEnd; both dates are non-nullable, so an unset one holds DateTime.MinValue rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeProfile")]
    public class EmployeeProfileDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeProfile { get; set; }
        public DateTime DataEnd { get; set; }
        public DateTime DataInit { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdProfile { get; set; }
    }
}
