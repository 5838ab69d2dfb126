/*
 * Maps Vacations rows: one employee's leave from StartDate to EndDate, with a day count,
 * Observations, a DateOfProccess and separate approval flags for Approved and ApprovedBySuperior.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Vacations")]
    public class VacationDto : EntityBase
    {
        [Key]
        public Guid IdVacations { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public DateTime DateOfProccess { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployees { get; set; }
        public bool IsNew { get; set; }
        /// <summary>
        /// A float, so half days such as 0.5 can be stored.
        /// </summary>
        public float NumberDays { get; set; }
        public string Observations { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Holds a Guid rather than an enum or a name.
        /// </summary>
        public Guid TypeVacation { get; set; }
    }
}
