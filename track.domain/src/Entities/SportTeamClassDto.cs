/*
 * Maps the SportTeamClass table. Each row has a Guid key, a Name and an Enable flag stored as a
 * boolean column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SportTeamClass")]
    public class SportTeamClassDto : EntityBase
    {
        [Key]
        public Guid IdSportTeamClass { get; set; }
        public string Name { get; set; }
        public bool Enable { get; set; }
    }
}
