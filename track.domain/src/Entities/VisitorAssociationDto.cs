/*
 * Maps VisitorsAssociations rows. Each has its own Guid key, an IdVisitorsUnder Guid and a SUnder
 * string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsAssociations")]
    public class VisitorAssociationDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsAssociations { get; set; }
        public Guid IdVisitorsUnder { get; set; }
        public string SUnder { get; set; }
    }
}
