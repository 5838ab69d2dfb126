/*
 * Maps the ScalesServices table, keyed by Id_ScalesServices, to a service with a name,
 * description, minimum and maximum employee counts, and hours per working day. Nothing here checks
 * MinEmpQuant against MaxEmpQuant.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ScalesServices")]
    public class ScaleServiceDto : EntityBase
    {
        [Key]
        public Guid Id_ScalesServices { get; set; }
        public string Description { get; set; }
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public string Name { get; set; }
        public int NumberOfHoursPerWorkingDay { get; set; }
    }
}
