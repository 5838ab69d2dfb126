/*
 * Maps a HoursPackageManualAdjustments row: an integer Balance for one employee id in a given Year
 * and Month, so only whole numbers can be stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("HoursPackageManualAdjustments")]
    public class HourPackageManualAdjustmentDto : EntityBase
    {
        [Key]
        public Guid IdHoursPackageManualAdjustments { get; set; }
        public int Balance { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
