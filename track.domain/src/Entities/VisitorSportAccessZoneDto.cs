/*
 * Maps a VisitorsSportAccessZones row: a Guid key, an IdVisitors Guid, a string column S and a
 * start date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsSportAccessZones")]
    public class VisitorSportAccessZoneDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsSportAccessZones { get; set; }
        public Guid IdVisitors { get; set; }
        public string S { get; set; }
        /// <summary>
        /// Not nullable, so a row that never sets it carries DateTime.MinValue rather than no date.
        /// </summary>
        public DateTime StartDate { get; set; }
    }
}
