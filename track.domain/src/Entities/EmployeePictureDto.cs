/*
 * Maps one EmployeesPicture row that holds an employee's image as raw bytes under its own Guid key
 * and links to the employee through IdEmployee.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesPicture")]
    public class EmployeePictureDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesPictures { get; set; }
        public byte[] ImageBytes { get; set; }
        public Guid IdEmployee { get; set; }
    }
}
