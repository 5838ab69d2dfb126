/*
 * EmployeesFaceVisibleLight table row that, under its own Guid key, pairs one visible-light face
 * Guid with one employee Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesFaceVisibleLight")]
    public class EmployeeFaceVisibleLightDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesFaceVisibleLight { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFaceVisibleLight { get; set; }
    }
}
