/*
 * Maps ExceptionTypes rows that hold only a Guid key and the EntityBase row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExceptionTypes")]
    public class ExceptionTypeDto : EntityBase
    {
        [Key]
        public Guid IdExceptionTypes { get; set; }
    }
}
