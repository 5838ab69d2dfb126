/*
 * Maps the AiSchedules table: each row assigns an IdSchedule to an IdEmployee on one Date, with an
 * IsManual flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AiSchedules")]
    public class AiScheduleDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSchedule { get; set; }
        public bool IsManual { get; set; }
    }
}
