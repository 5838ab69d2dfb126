/*
 * Maps rows of the VisitorsCardChargeMoviment table, declaring only IdVisitorsCardChargeMoviment
 * as the Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsCardChargeMoviment")]
    public class VisitorCardChargeMovimentDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsCardChargeMoviment { get; set; }
    }
}
