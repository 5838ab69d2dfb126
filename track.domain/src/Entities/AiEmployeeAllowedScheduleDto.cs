/*
 * Maps the AiEmployeeAllowedSchedule table, linking an employee and a schedule to a date range
 * whose end may be null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AiEmployeeAllowedSchedule")]
    public class AiEmployeeAllowedScheduleDto : EntityBase
    {
        [Key]
        public Guid IdAiEmployeeAllowedSchedule { get; set; }
        /// <summary>
        /// End is an unmapped alias over EndDate, so both names always hold one value and only
        /// EndDate is stored.
        /// </summary>
        [NotMapped]
        public DateTime? End { get => EndDate; set => EndDate = value; }
        public DateTime? EndDate { get; set; }
        public Guid IdSchedule { get; set; }
        /// <summary>
        /// Start mirrors StartDate the same way but, unlike End, is not nullable.
        /// </summary>
        [NotMapped]
        public DateTime Start { get => StartDate; set => StartDate = value; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
