/*
 * Maps GateReaders rows carrying a Guid key and nothing more than EntityBase's row times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("GateReaders")]
    public class GateReaderDto : EntityBase
    {
        [Key]
        public Guid IdGateReaders { get; set; }
    }
}
