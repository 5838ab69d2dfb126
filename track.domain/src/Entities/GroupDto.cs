/*
 * Maps a Groups row with a Name, a Code and an Enable flag; GroupEmployeeDto and GroupVisitorDto
 * hold its key as IdGroups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Groups")]
    public class GroupDto : EntityBase
    {
        [Key]
        public Guid IdGroups { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public bool Enable { get; set; }
    }
}
