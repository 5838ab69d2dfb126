/*
 * Maps the AccessZonesCapacityLog table, each row tied to a zone through IdAccessZones and
 * carrying an int Status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AccessZonesCapacityLog")]
    public class AccessZoneCapacityLogDto : EntityBase
    {
        [Key]
        public Guid IdAccessZonesCapacityLog { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Both capacity values are strings, not numbers, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        public string ActualCapacity { get; set; }
        public string ActualMaxCapacity { get; set; }
        public Guid IdAccessZones { get; set; }
    }
}
