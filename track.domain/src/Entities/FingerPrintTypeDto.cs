/*
 * Maps FingerPrintTypes rows consisting of a Guid key and the inherited EntityBase row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FingerPrintTypes")]
    public class FingerPrintTypeDto : EntityBase
    {
        [Key]
        public Guid IdFingerPrintTypes { get; set; }
    }
}
