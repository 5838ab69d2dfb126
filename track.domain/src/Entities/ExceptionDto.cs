/*
 * Maps an Exceptions row keyed by Guid, with a single Ignored flag beside the EntityBase row
 * times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Exceptions")]
    public class ExceptionDto : EntityBase
    {
        [Key]
        public Guid IdExceptions { get; set; }
        public bool Ignored { get; set; }
    }
}
