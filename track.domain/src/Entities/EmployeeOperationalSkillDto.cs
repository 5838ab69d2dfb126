/*
 * EmployeeOperationalSkill row linking an employee Guid to an operational requirements Guid with a
 * DateEnd. Unlike the contract and career rows, it has no start date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeOperationalSkill")]
    public class EmployeeOperationalSkillDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeOperationalSkill { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime DateEnd { get; set; }
        public Guid IdOperationalRequirements { get; set; }
    }
}
