/*
 * Entity for the EmployeesDoor table, with its Guid primary key as its only declared column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesDoor")]
    public class EmployeeDoorDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesDoor { get; set; }
    }
}
