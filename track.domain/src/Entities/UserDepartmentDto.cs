/*
 * Maps UsersDepartment rows. Each pairs an IdUsers Guid with an IdDepartment Guid under its own
 * Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersDepartment")]
    public class UserDepartmentDto : EntityBase
    {
        [Key]
        public Guid IdUsersDepartment { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdDepartment { get; set; }
    }
}
