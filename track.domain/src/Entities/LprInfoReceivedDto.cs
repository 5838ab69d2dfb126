using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps LprInfoReceiveds rows that carry just a Guid key alongside the inherited EntityBase row
    /// times.
    /// </summary>
    [Table("LprInfoReceiveds")]
    public class LprInfoReceivedDto : EntityBase
    {
        [Key]
        public Guid IdLprInfoReceiveds { get; set; }
    }
}
