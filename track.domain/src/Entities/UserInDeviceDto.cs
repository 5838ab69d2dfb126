/*
 * Maps UsersInDevice rows. Its members use underscores: the key Id_UsersInDevice, plus Id_Device
 * and Id_Employees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("UsersInDevice")]
    public class UserInDeviceDto : EntityBase
    {
        [Key]
        public Guid Id_UsersInDevice { get; set; }
        public Guid Id_Device { get; set; }
        public Guid Id_Employees { get; set; }
    }
}
