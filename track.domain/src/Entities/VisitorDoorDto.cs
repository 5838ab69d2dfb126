/*
 * Maps VisitorsDoors rows: a Guid key, an IdVisitors Guid and a string column S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsDoors")]
    public class VisitorDoorDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsDoors { get; set; }
        public Guid IdVisitors { get; set; }
        public string S { get; set; }
    }
}
