/*
 * EmployeeContract row linking an employee Guid to a contract Guid from StartDate to EndDate. Both
 * are plain DateTime, so a row cannot leave its end date empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeContract")]
    public class EmployeeContractDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeContract { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdContract { get; set; }
        public DateTime StartDate { get; set; }
    }
}
