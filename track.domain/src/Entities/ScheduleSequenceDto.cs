/*
 * Maps the ScheduleSequences table to an entity that declares nothing but its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ScheduleSequences")]
    public class ScheduleSequenceDto : EntityBase
    {
        [Key]
        public Guid IdScheduleSequences { get; set; }
    }
}
