using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps a HoursPackageResume row: one day's float Total and TotalManual for an employee and an
    /// hour type, with the day given both by Date and by separate Day, Month and Year, plus
    /// Approved, Locked, Manual, IsNew and JustificationByEmployee flags and NotesByEmployee.
    /// </summary>
    [Table("HoursPackageResume")]
    public class HourPackageResumeDto : EntityBase
    {
        [Key]
        public Guid IdHoursPackageResume { get; set; }
        public bool Approved { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Day, Month and Year repeat parts of Date as separate ints, and nothing in this class
        /// keeps them in step, so any writer must set both.
        /// </summary>
        public int Day { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdTypeHourPackageReal { get; set; }
        public bool IsNew { get; set; }
        public bool JustificationByEmployee { get; set; }
        public bool Locked { get; set; }
        public bool Manual { get; set; }
        public int Month { get; set; }
        public string NotesByEmployee { get; set; }
        public float Total { get; set; }
        public float TotalManual { get; set; }
        public int Year { get; set; }
    }
}
