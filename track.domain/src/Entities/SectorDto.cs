/*
 * Maps the Sectors table. Each row has a Guid primary key, a display Name and an integer Number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Sectors")]
    public class SectorDto : EntityBase
    {
        [Key]
        public Guid IdSectors { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
