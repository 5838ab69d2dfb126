/*
 * Maps rows of the TeleworkPictures table, declaring only IdTeleworkPictures as the Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TeleworkPictures")]
    public class TeleworkPictureDto : EntityBase
    {
        [Key]
        public Guid IdTeleworkPictures { get; set; }
    }
}
