/*
 * Maps the Roles table to a Guid-keyed entity with a name and two stored boolean flags, IsAdmin
 * and OnlyIsDataBool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Roles")]
    public class RoleDto : EntityBase
    {
        [Key]
        public Guid IdRoles { get; set; }
        public bool IsAdmin { get; set; }
        public bool OnlyIsDataBool { get; set; }
        public string Name { get; set; }
    }
}
