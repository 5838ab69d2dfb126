/*
 * Maps an EmployeeSkill row linking an employee id to a skill id, with a non-nullable DateEnd that
 * holds DateTime.MinValue when it is never set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeSkill")]
    public class EmployeeSkillDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeSkill { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime DateEnd { get; set; }
        public Guid IdSkill { get; set; }
    }
}
