/*
 * Maps FunctionsRoles rows, a link table joining a role id to a function id under its own Guid
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("FunctionsRoles")]
    public class FunctionRoleDto : EntityBase
    {
        [Key]
        public Guid IdFunctionsRoles { get; set; }
        public Guid IdRoles { get; set; }
        public Guid IdFunctions { get; set; }
    }
}
