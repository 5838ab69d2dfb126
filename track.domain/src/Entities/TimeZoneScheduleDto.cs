/*
 * Maps TimeZonesSchedules rows, holding a Guid key plus an IdTimeZones Guid that is separate from
 * the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TimeZonesSchedules")]
    public class TimeZoneScheduleDto : EntityBase
    {
        [Key]
        public Guid IdTimeZonesSchedules { get; set; }
        public Guid IdTimeZones { get; set; }
    }
}
