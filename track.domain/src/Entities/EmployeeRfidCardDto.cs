/*
 * Maps EmployeesRfidCards rows, a link table that pairs an employee id with an RFID card id under
 * its own Guid key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesRfidCards")]
    public class EmployeeRfidCardDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesRfidCards { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdRfidCards { get; set; }
    }
}
