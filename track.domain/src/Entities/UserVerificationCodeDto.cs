/*
 * Maps rows of the UsersVerificationCode table, declaring only IdUsersVerificationCode as the Guid
 * primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersVerificationCode")]
    public class UserVerificationCodeDto : EntityBase
    {
        [Key]
        public Guid IdUsersVerificationCode { get; set; }
    }
}
