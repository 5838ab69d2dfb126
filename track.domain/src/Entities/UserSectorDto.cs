/*
 * Maps UsersSectors rows, each pairing an IdUsers Guid with an IdSectors Guid under its own key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersSectors")]
    public class UserSectorDto : EntityBase
    {
        [Key]
        public Guid IdUsersSectors { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdSectors { get; set; }
    }
}
