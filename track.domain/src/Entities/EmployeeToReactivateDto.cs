/*
 * Maps EmployeesToReactivate rows that hold only their Guid key; no employee id sits on the row
 * beside the EntityBase times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesToReactivate")]
    public class EmployeeToReactivateDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesToReactivate { get; set; }
    }
}
