/*
 * Maps a Holidays row that gives its date as separate Day, Month and Year integers, with Fixed and
 * HalfDay flags and a HolidayCity Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Holidays")]
    public class HolidayDto : EntityBase
    {
        [Key]
        public Guid IdHolidays { get; set; }
        public int Day { get; set; }
        public bool Fixed { get; set; }
        public bool HalfDay { get; set; }
        public Guid HolidayCity { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
