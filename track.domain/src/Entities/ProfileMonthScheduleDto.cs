/*
 * Joins a profile to a month schedule in ProfileMonthSchedules for a given Month and Year. Both
 * are plain ints, and nothing here checks their range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ProfileMonthSchedules")]
    public class ProfileMonthScheduleDto : EntityBase
    {
        [Key]
        public Guid IdProfileMonthSchedules { get; set; }
        public Guid IdProfile { get; set; }
        public Guid IdMonthSchedules { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
