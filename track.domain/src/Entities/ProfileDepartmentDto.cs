/*
 * Links a profile to a department in ProfileDepartments. Its AvailableToAllDepartments is a string
 * column, while ProfileDto declares the property of the same name as bool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ProfileDepartments")]
    public class ProfileDepartmentDto : EntityBase
    {
        [Key]
        public Guid IdProfileDepartments { get; set; }
        public Guid IdProfile { get; set; }
        public string AvailableToAllDepartments { get; set; }
        public Guid IdDepartment { get; set; }
    }
}
