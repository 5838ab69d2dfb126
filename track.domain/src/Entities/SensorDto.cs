/*
 * Entity mapped to the Sensors table, declaring only IdSensors as its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Sensors")]
    public class SensorDto : EntityBase
    {
        [Key]
        public Guid IdSensors { get; set; }
    }
}
