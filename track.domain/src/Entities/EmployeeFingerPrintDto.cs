/*
 * EmployeesFingerPrint table row that, under its own Guid key, pairs one fingerprint Guid with one
 * employee Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesFingerPrint")]
    public class EmployeeFingerPrintDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesFingerPrint { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFingerPrint { get; set; }
    }
}
