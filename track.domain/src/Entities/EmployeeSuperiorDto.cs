/*
 * Maps an EmployeeSuperior row relating IdEmployees to IdEmployeesSuperior at a numeric Level,
 * with TypeOfLevel as free text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeSuperior")]
    public class EmployeeSuperiorDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeSuperior { get; set; }
        /// <summary>
        /// This name differs from the key IdEmployeeSuperior by a single letter, so take care not
        /// to swap the two.
        /// </summary>
        public Guid IdEmployeesSuperior { get; set; }
        public int Level { get; set; }
        public string TypeOfLevel { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
