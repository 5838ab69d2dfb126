/*
 * Maps the Breaks table: one break window attached to a schedule through IdSchedules, described by
 * entry, exit and start and stop limit times held as DateTime columns, plus a BreakType string and
 * two flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Breaks")]
    public class BreakDto : EntityBase
    {
        [Key]
        public Guid IdBreaks { get; set; }
        /// <summary>
        /// Duration is a DateTime, not a TimeSpan; TsDuration below is a separate unmapped TimeSpan
        /// that this class does not keep in step with it.
        /// </summary>
        public DateTime Duration { get; set; }
        public DateTime EntryHour { get; set; }
        /// <summary>
        /// Each NotMapped property ending in Date sits beside its stored time and is never saved;
        /// nothing in this class copies values between the pair.
        /// </summary>
        [NotMapped]
        public DateTime EntryHourDate { get; set; }
        public DateTime ExitHour { get; set; }
        [NotMapped]
        public DateTime ExitHourDate { get; set; }
        public Guid IdSchedules { get; set; }
        public bool ProccessTimeAndMovs { get; set; }
        public DateTime StartEntryHour { get; set; }
        [NotMapped]
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        [NotMapped]
        public DateTime StartExitHourDate { get; set; }
        public DateTime StopEntryHour { get; set; }
        [NotMapped]
        public DateTime StopEntryHourDate { get; set; }
        public DateTime StopExitHour { get; set; }
        [NotMapped]
        public DateTime StopExitHourDate { get; set; }
        /// <summary>
        /// TsDuration and TsInterval exist only in memory and are lost once the row is reloaded.
        /// </summary>
        [NotMapped]
        public TimeSpan TsDuration { get; set; }
        [NotMapped]
        public TimeSpan TsInterval { get; set; }
        public string BreakType { get; set; }
        public bool CountToRemoveLunchHour { get; set; }
    }
}
