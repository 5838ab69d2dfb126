using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps ManualSMS rows by a Guid key alone, with the inherited EntityBase row times.
    /// </summary>
    [Table("ManualSMS")]
    public class ManualSmsDto : EntityBase
    {
        [Key]
        public Guid IdManualSMS { get; set; }
    }
}
