/*
 * Maps a HoursPackage row: a Balance for one employee, with a Date, a Month and Year, and a
 * separate PeriodMonth and PeriodYear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("HoursPackage")]
    public class HourPackageDto : EntityBase
    {
        [Key]
        public Guid IdHoursPackage { get; set; }
        /// <summary>
        /// This is a float, unlike the int Balance in HourPackageManualAdjustmentDto, so fractional
        /// amounts such as 2.5 fit here but not there.
        /// </summary>
        public float Balance { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployee { get; set; }
        public int Month { get; set; }
        public int PeriodMonth { get; set; }
        public int PeriodYear { get; set; }
        public int Year { get; set; }
    }
}
