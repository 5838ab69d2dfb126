/*
 * Maps rows of the VisitorsCurrentAccount table, declaring only IdVisitorsCurrentAccount as the
 * Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsCurrentAccount")]
    public class VisitorCurrentAccountDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsCurrentAccount { get; set; }
    }
}
