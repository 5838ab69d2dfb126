/*
 * Stores a request in SchedulesChangesRequests that pairs two target employees with two schedules
 * on one date. Status is an int while StatusSuperior is a string, and nothing here ties the two
 * together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SchedulesChangesRequests")]
    public class ScheduleChangeRequestDto : EntityBase
    {
        [Key]
        public Guid IdSchedulesChangesRequests { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployeesTarget1 { get; set; }
        public Guid IdEmployeesTarget2 { get; set; }
        public Guid IdSchedulesEmployee1 { get; set; }
        public Guid IdSchedulesEmployee2 { get; set; }
        public int Status { get; set; }
        public string StatusSuperior { get; set; }
    }
}
