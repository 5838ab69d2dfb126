/*
 * Maps a Zones row: a Guid key, a Name, and StartHour and EndHour stored as full DateTime values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Zones")]
    public class ZoneDto : EntityBase
    {
        [Key]
        public Guid IdZones { get; set; }
        public DateTime EndHour { get; set; }
        public string Name { get; set; }
        public DateTime StartHour { get; set; }
    }
}
