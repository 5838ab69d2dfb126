using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps ManualOpenRegisters rows that hold only a Guid key plus the EntityBase row times.
    /// </summary>
    [Table("ManualOpenRegisters")]
    public class ManualOpenRegisterDto : EntityBase
    {
        [Key]
        public Guid IdManualOpenRegisters { get; set; }
    }
}
