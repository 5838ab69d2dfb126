/*
 * Maps the TimeZones table, with a Guid key, a Name and an Active flag for each time zone row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TimeZones")]
    public class TimeZoneDto : EntityBase
    {
        [Key]
        public Guid IdTimeZones { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
    }
}
