using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AiEmployeeAllowedSchedule")]
    public class AiEmployeeAllowedScheduleDto : EntityBase
    {
        [Key]
        public Guid IdAiEmployeeAllowedSchedule { get; set; }
        public DateTime? End { get; set; }
        public DateTime? EndDate { get; set; }
        public Guid IdSchedule { get; set; }
        public DateTime Start { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
