/*
 * Maps the Users table with a string primary key, carrying IdUsers, IdEmployees and IdVisitors
 * Guid columns alongside login fields such as Username, UsernameAD, Password and Active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.domain.CloudEntities
{
    [Table("Users")]
    public class CloudUserDto : EntityBase
    {
        /// <summary>
        /// The string Id is the key; IdUsers is only a column.
        /// </summary>
        [Key]
        public string Id { get; set; }
        public Guid IdUsers { get; set; }
        public Guid IdEmployees { get; set; }
        public string Username { get; set; }
        public bool Active { get; set; }
        public Guid IdVisitors { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string UsernameAD { get; set; }
    }
}
