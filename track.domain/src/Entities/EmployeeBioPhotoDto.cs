/*
 * EmployeesBioPhoto table row that, under its own Guid key, pairs one bio photo Guid with one
 * employee Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesBioPhoto")]
    public class EmployeeBioPhotoDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesBioPhoto { get; set; }
        public Guid IdBioPhoto { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
