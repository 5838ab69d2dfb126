/*
 * Maps VacationConfigurations rows: an integer FirstYear–LastYear range, an integer
 * NumberDaysToAdd, and the flags OneDayForEachMonthOfWork and TwoDayForEachMonthOfWork.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VacationConfigurations")]
    public class VacationConfigurationDto : EntityBase
    {
        [Key]
        public Guid IdVacationConfigurations { get; set; }
        public int FirstYear { get; set; }
        public int LastYear { get; set; }
        public int NumberDaysToAdd { get; set; }
        /// <summary>
        /// The two month flags are independent columns, so nothing here stops both being true at
        /// once.
        /// </summary>
        public bool OneDayForEachMonthOfWork { get; set; }
        public bool TwoDayForEachMonthOfWork { get; set; }
    }
}
