/*
 * Maps the VacationTypes table, with a Guid key and a VacationsDescription string for each type
 * row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VacationTypes")]
    public class VacationTypeDto : EntityBase
    {
        [Key]
        public Guid IdVacationTypes { get; set; }
        public string VacationsDescription { get; set; }
    }
}
