/*
 * Maps a Functions row with a Name and Description; FunctionRoleDto links its key to roles through
 * IdFunctions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Functions")]
    public class FunctionDto : EntityBase
    {
        [Key]
        public Guid IdFunctions { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
