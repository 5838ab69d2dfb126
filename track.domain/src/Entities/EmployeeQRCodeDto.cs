/*
 * Maps an EmployeesQRCode row: the QR image for an employee id, stored as a string in ImageBytes,
 * together with the time it was generated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesQRCode")]
    public class EmployeeQRCodeDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesQRCode { get; set; }
        public string ImageBytes { get; set; }
        public DateTime GenerationDate { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
