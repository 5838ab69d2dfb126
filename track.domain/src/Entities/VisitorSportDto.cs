/*
 * Maps the VisitorsSport table through the Table and Key annotations. The class declares only its
 * Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsSport")]
    public class VisitorSportDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsSport { get; set; }
    }
}
