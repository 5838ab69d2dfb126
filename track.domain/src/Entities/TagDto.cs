/*
 * Maps the Tag table. Each tag row has a Guid key, an IdEmployees Guid and an integer Number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Tag")]
    public class TagDto : EntityBase
    {
        [Key]
        public Guid IdTag { get; set; }
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
    }
}
