/*
 * Maps a row of the Absences table, keyed by IdAbsences, tying an employee through IdEmployees to
 * a period from StartDate to EndDate, with approval flags, free-text Comments and Justify, and a
 * processing date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Absences")]
    public class AbsenceDto : EntityBase
    {
        [Key]
        public Guid IdAbsences { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public string Comments { get; set; }
        public DateTime DateOfProccess { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Hours, Minutes and NumberDays are independent int columns; nothing in this class derives
        /// them from StartDate and EndDate.
        /// </summary>
        public int Hours { get; set; }
        public Guid IdEmployees { get; set; }
        public bool IsNew { get; set; }
        public string Justify { get; set; }
        public int Minutes { get; set; }
        public int NumberDays { get; set; }
        /// <summary>
        /// Reason is typed as a Guid, not a string.
        /// </summary>
        public Guid Reason { get; set; }
        public bool SetBySoftware { get; set; }
        public DateTime StartDate { get; set; }
    }
}
