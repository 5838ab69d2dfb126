/*
 * Entity bound to the EmployeesDependency table, declaring nothing but a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesDependency")]
    public class EmployeeDependencyDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesDependency { get; set; }
    }
}
