/*
 * Maps UsersReasons rows, each pairing an IdUsers Guid with an IdReasons Guid under its own key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersReasons")]
    public class UserReasonDto : EntityBase
    {
        [Key]
        public Guid IdUsersReasons { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdReasons { get; set; }
    }
}
