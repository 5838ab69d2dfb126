/*
 * Maps FingerPrint rows that have a Guid key and nothing else beyond EntityBase's row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FingerPrint")]
    public class FingerPrintDto : EntityBase
    {
        [Key]
        public Guid IdFingerPrint { get; set; }
    }
}
