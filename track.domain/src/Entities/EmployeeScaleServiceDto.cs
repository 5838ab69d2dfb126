/*
 * Maps an EmployeesScalesServices row that assigns an employee id to the record named by
 * Id_ScalesServices, starting at StartDate; the row holds no end date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesScalesServices")]
    public class EmployeeScaleServiceDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesScalesServices { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime StartDate { get; set; }
    }
}
