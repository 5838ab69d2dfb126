/*
 * Maps a ZonesGeofences row that links IdZones and IdPolygons, with Coordinates, Radius and Type
 * all held as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ZonesGeofences")]
    public class ZoneGeofenceDto : EntityBase
    {
        /// <summary>
        /// The key property here is named Id, while the other entities in this document name theirs
        /// after the table.
        /// </summary>
        [Key]
        public Guid Id { get; set; }
        public string Coordinates { get; set; }
        public Guid IdPolygons { get; set; }
        public Guid IdZones { get; set; }
        public string Radius { get; set; }
        public string Type { get; set; }
    }
}
