/*
 * Maps EmployeesZones rows, a link table joining an employee id to a zone id under its own Guid
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesZones")]
    public class EmployeeZoneDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesZones { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdZones { get; set; }
    }
}
