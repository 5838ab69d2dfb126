/*
 * Maps the MonthSchedules table to a Guid-keyed entity with a single integer day, which nothing
 * here checks for range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MonthSchedules")]
    public class MonthScheduleDto : EntityBase
    {
        [Key]
        public Guid IdMonthSchedules { get; set; }
        public int Day { get; set; }
    }
}
