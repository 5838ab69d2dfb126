/*
 * Assigns a schedule to an employee on a date in the Scale table through the Guid values
 * IdEmployees, IdSchedules and Id_scalesServices, under its own Guid key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Scale")]
    public class ScaleDto : EntityBase
    {
        [Key]
        public Guid IdScale { get; set; }
        public DateTime Date { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdSchedules { get; set; }
        public Guid Id_scalesServices { get; set; }
    }
}
