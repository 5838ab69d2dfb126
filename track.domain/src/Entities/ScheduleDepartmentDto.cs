/*
 * Links a schedule to a department in SchedulesDepartments. AvailableToAllDepartments is a string
 * here but a bool in ScheduleDto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SchedulesDepartments")]
    public class ScheduleDepartmentDto : EntityBase
    {
        [Key]
        public Guid IdSchedulesDepartments { get; set; }
        public Guid IdSchedules { get; set; }
        public Guid IdDepartment { get; set; }
        public string AvailableToAllDepartments { get; set; }
    }
}
