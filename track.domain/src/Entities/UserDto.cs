/*
 * Maps the Users table: login names Username and UsernameAD, a Password string, a display Name,
 * and links to an employee and a visitor by Guid. The rest are boolean flags named for approvals,
 * access to all reasons, scales and sectors, task visibility, a password change at next login, and
 * two-factor need.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Users")]
    public class UserDto : EntityBase
    {
        [Key]
        public Guid IdUsers { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// AdminApproval is an int and AdminApprovalBool a separate bool column; setting one does
        /// not change the other.
        /// </summary>
        public int AdminApproval { get; set; }
        public bool AdminApprovalBool { get; set; }
        public bool AllReasonsAvailable { get; set; }
        public bool AllScalesAvailable { get; set; }
        public bool AllSectorsAvailable { get; set; }
        public bool AllowCloseTasks { get; set; }
        public bool AutomaticApproval { get; set; }
        public bool ChangePasswordNextLogin { get; set; }
        public Guid IdEmployees { get; set; }
        public string Name { get; set; }
        public string UsernameAD { get; set; }
        public string Username { get; set; }
        public Guid IdVisitors { get; set; }
        public string Password { get; set; }
        public bool Need2FA { get; set; }
        public bool ShowAllTasks { get; set; }
        public bool ShowAllSectorOnSectorsAddMovements { get; set; }
        public bool NotAppearOnSectorsAddMovements { get; set; }
    }
}
