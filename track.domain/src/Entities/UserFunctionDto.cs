/*
 * Maps rows of the UsersFunction table, declaring only IdUsersFunction as the Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersFunction")]
    public class UserFunctionDto : EntityBase
    {
        [Key]
        public Guid IdUsersFunction { get; set; }
    }
}
