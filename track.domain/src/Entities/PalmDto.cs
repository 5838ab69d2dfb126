/*
 * Maps the Palm table to an entity that ties its Guid key to an employee through IdEmployees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Palm")]
    public class PalmDto : EntityBase
    {
        [Key]
        public Guid IdPalm { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
