using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps a Machines row that holds only a Guid key, a Name and the EntityBase row times.
    /// </summary>
    [Table("Machines")]
    public class MachineDto : EntityBase
    {
        [Key]
        public Guid IdMachines { get; set; }
        public string Name { get; set; }
    }
}
