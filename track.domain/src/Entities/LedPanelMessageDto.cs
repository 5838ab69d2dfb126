using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps LedPanelMessages rows that hold only a Guid key and the EntityBase row times.
    /// </summary>
    [Table("LedPanelMessages")]
    public class LedPanelMessageDto : EntityBase
    {
        [Key]
        public Guid IdLedPanelMessages { get; set; }
    }
}
