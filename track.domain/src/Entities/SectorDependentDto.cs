/*
 * Maps rows of the SectorDependents table, declaring only IdSectorDependents, which [Key] marks as
 * the Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SectorDependents")]
    public class SectorDependentDto : EntityBase
    {
        [Key]
        public Guid IdSectorDependents { get; set; }
    }
}
