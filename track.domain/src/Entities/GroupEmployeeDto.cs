/*
 * Maps GroupsEmployees rows, a link table joining an employee id to a group id under its own Guid
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("GroupsEmployees")]
    public class GroupEmployeeDto : EntityBase
    {
        [Key]
        public Guid IdGroupsEmployees { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdGroups { get; set; }
    }
}
