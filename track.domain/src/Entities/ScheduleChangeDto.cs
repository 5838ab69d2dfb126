/*
 * Records a change to an employee's schedule on a date in SchedulesChanges, from IdScheduleBefore
 * to IdScheduleAfter, with an integer status. Day, Month and Year are stored separately and are
 * not derived from Date here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SchedulesChanges")]
    public class ScheduleChangeDto : EntityBase
    {
        [Key]
        public Guid IdSchedulesChanges { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdScheduleAfter { get; set; }
        /// <summary>
        /// An unmapped alias that reads and writes IdSchedulesChanges, so both names address the
        /// same key value.
        /// </summary>
        [NotMapped]
        public Guid IdSchedulesChange { get => IdSchedulesChanges; set => IdSchedulesChanges = value; }
        public int Status { get; set; }
        public int Day { get; set; }
        public Guid IdScheduleBefore { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
