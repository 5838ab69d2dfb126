/*
 * Maps SystemAudit rows, each with a Guid key, a DateTime Date and IdUsers. IdUsers is a
 * non-nullable Guid, so every row holds a value there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SystemAudit")]
    public class SystemAuditDto : EntityBase
    {
        [Key]
        public Guid IdSystemAudit { get; set; }
        public DateTime Date { get; set; }
        public Guid IdUsers { get; set; }
    }
}
