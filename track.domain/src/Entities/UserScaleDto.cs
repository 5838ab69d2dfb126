/*
 * Maps UsersScales rows. The key is named plain Id, and each row pairs IdUsers with
 * Id_ScalesServices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersScales")]
    public class UserScaleDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public Guid IdUsers { get; set; }
        public Guid Id_ScalesServices { get; set; }
    }
}
