/*
 * Maps the AccessZoneGroups table; the class itself declares only its Guid key,
 * IdAccessZoneGroups, on top of EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AccessZoneGroups")]
    public class AccessZoneGroupDto : EntityBase
    {
        [Key]
        public Guid IdAccessZoneGroups { get; set; }
    }
}
