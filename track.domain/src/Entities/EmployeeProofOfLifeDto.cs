/*
 * Maps EmployeesProofOfLife rows by Guid key alone; apart from that key, they carry only the row
 * times from EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesProofOfLife")]
    public class EmployeeProofOfLifeDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesProofOfLife { get; set; }
    }
}
