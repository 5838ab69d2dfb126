using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps LedPanelMessageTypes rows keyed by a Guid, with no other columns beyond EntityBase's
    /// row times.
    /// </summary>
    [Table("LedPanelMessageTypes")]
    public class LedPanelMessageTypeDto : EntityBase
    {
        [Key]
        public Guid IdLedPanelMessageTypes { get; set; }
    }
}
