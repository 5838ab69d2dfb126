/*
 * Maps rows of the SystemAuditTypes table, declaring only IdSystemAuditTypes as the Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SystemAuditTypes")]
    public class SystemAuditTypeDto : EntityBase
    {
        [Key]
        public Guid IdSystemAuditTypes { get; set; }
    }
}
