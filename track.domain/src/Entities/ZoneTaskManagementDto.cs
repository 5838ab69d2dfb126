/*
 * Maps a ZonesTaskManagement row that links a zone's Guid to a task-management Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ZonesTaskManagement")]
    public class ZoneTaskManagementDto : EntityBase
    {
        [Key]
        public Guid IdZonesTaskManagement { get; set; }
        /// <summary>
        /// Nullable, so a row can hold a zone with no IdTaskManagement, while IdZones is always
        /// set.
        /// </summary>
        public Guid? IdTaskManagement { get; set; }
        public Guid IdZones { get; set; }
    }
}
