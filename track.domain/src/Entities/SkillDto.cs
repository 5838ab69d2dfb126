/*
 * Entity mapped to the singular-named Skill table, declaring only IdSkill as its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Skill")]
    public class SkillDto : EntityBase
    {
        [Key]
        public Guid IdSkill { get; set; }
    }
}
