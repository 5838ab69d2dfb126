/*
 * Maps FaceVisibleLight rows by a Guid key alone, plus the inherited EntityBase row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FaceVisibleLight")]
    public class FaceVisibleLightDto : EntityBase
    {
        [Key]
        public Guid IdFaceVisibleLight { get; set; }
    }
}
