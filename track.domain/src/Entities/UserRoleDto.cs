/*
 * Maps UsersRoles rows, each pairing an IdUsers Guid with an IdRoles Guid under its own key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersRoles")]
    public class UserRoleDto : EntityBase
    {
        [Key]
        public Guid IdUsersRoles { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdRoles { get; set; }
    }
}
