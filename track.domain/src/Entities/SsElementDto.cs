/*
 * Maps the SSElement table. Each row carries its own Guid key, the Guids IdSchedule and
 * IdScheduleSequence, and an integer Number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SSElement")]
    public class SsElementDto : EntityBase
    {
        [Key]
        public Guid IdSsElement { get; set; }
        public Guid IdSchedule { get; set; }
        public Guid IdScheduleSequence { get; set; }
        public int Number { get; set; }
    }
}
