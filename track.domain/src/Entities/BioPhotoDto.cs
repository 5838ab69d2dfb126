/*
 * Maps the BioPhoto table; only the Guid key IdBioPhoto is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("BioPhoto")]
    public class BioPhotoDto : EntityBase
    {
        [Key]
        public Guid IdBioPhoto { get; set; }
    }
}
