/*
 * Maps the Plates table, linking a plate string to both IdEmployees and IdVisitors. Both are
 * non-nullable Guids, so an unused link holds Guid.Empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Plates")]
    public class PlateDto : EntityBase
    {
        [Key]
        public Guid IdPlates { get; set; }
        public string Plate { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdVisitors { get; set; }
        public string S { get; set; }
    }
}
