/*
 * EmployeesFace table row that, under its own Guid key, pairs one face Guid with one employee
 * Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesFace")]
    public class EmployeeFaceDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesFace { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFace { get; set; }
    }
}
