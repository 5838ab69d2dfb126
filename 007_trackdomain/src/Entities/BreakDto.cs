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
        public DateTime Duration { get; set; }
        public string EntryHour { get; set; }
        public DateTime EntryHourDate { get; set; }
        public string ExitHour { get; set; }
        public DateTime ExitHourDate { get; set; }
        public Guid IdSchedules { get; set; }
        public bool ProccessTimeAndMovs { get; set; }
        public DateTime StartEntryHour { get; set; }
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        public DateTime StartExitHourDate { get; set; }
        public DateTime StopEntryHour { get; set; }
        public DateTime StopEntryHourDate { get; set; }
        public DateTime StopExitHour { get; set; }
        public DateTime StopExitHourDate { get; set; }
        public TimeSpan TsDuration { get; set; }
        public string TsInterval { get; set; }
        public string BreakType { get; set; }
    }
}
