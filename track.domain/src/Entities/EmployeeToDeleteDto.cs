/*
 * Maps EmployeesToDelete rows by Guid key alone; no employee id is held, only the EntityBase row
 * times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesToDelete")]
    public class EmployeeToDeleteDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesToDelete { get; set; }
    }
}
