/*
 * Maps the SalaryType table to a Guid-keyed entity that holds a single name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SalaryType")]
    public class SalaryTypeDto : EntityBase
    {
        [Key]
        public Guid IdSalaryType { get; set; }
        public string Name { get; set; }
    }
}
