/*
 * Maps the Alarms table as a Guid key plus a Name column, with no other members declared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Alarms")]
    public class AlarmDto : EntityBase
    {
        [Key]
        public Guid IdAlarms { get; set; }
        public string Name { get; set; }
    }
}
