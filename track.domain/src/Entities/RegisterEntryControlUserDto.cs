/*
 * Maps the RegisterEntryControlUsers table to an entity that declares nothing but its Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("RegisterEntryControlUsers")]
    public class RegisterEntryControlUserDto : EntityBase
    {
        [Key]
        public Guid IdRegisterEntryControlUsers { get; set; }
    }
}
