/*
 * Links a schedule to a scale service in ScalesServicesSchedules, with an employee count,
 * compensation hours, seven independent boolean flags and the strings AFer and VFer. Nothing here
 * requires any flag to be set or checks the counts, so a row with every flag false can be stored.
 */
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
        public bool Dom { get; set; }
        public bool Fer { get; set; }
        public Guid IdSchedules { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
        public bool Qua { get; set; }
        public bool Qui { get; set; }
        public bool Sab { get; set; }
        public bool Seg { get; set; }
        public bool Sex { get; set; }
        public bool Ter { get; set; }
        public string VFer { get; set; }
    }
}
