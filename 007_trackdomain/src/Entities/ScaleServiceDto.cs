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
        public string MaxEmpQuant { get; set; }
        public string MinEmpQuant { get; set; }
        public string Name { get; set; }
        public string NumberOfHoursPerWorkingDay { get; set; }
    }
}
