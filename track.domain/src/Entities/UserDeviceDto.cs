/*
 * Maps UsersDevices rows, each pairing an IdUsers Guid with an IdDevices Guid under its own key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersDevices")]
    public class UserDeviceDto : EntityBase
    {
        [Key]
        public Guid IdUsersDevices { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdDevices { get; set; }
    }
}
