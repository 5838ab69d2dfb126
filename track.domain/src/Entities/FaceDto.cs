/*
 * Maps Face rows that carry nothing but a Guid key and the EntityBase row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Face")]
    public class FaceDto : EntityBase
    {
        [Key]
        public Guid IdFace { get; set; }
    }
}
