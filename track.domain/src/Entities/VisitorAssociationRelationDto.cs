/*
 * Maps rows of the VisitorsAssociationRelation table, declaring only IdVisitorsAssociationRelation
 * as the Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsAssociationRelation")]
    public class VisitorAssociationRelationDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsAssociationRelation { get; set; }
    }
}
