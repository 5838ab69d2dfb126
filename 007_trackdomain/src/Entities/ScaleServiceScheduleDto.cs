using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ScalesServicesSchedules")]
    public class ScaleServiceScheduleDto : EntityBase
    {
        [Key]
        public Guid IdScalesServicesSchedules { get; set; }
        public string AFer { get; set; }
        public string Dom { get; set; }
        public string Fer { get; set; }
        public Guid IdSchedules { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public string NumberOfEmpl { get; set; }
        public string NumberOfHoursCompensation { get; set; }
        public string Qua { get; set; }
        public string Qui { get; set; }
        public string Sab { get; set; }
        public string Seg { get; set; }
        public string Sex { get; set; }
        public string Ter { get; set; }
        public string VFer { get; set; }
    }
}
