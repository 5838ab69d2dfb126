/*
 * Maps a GroupsVisitors row that joins a visitor id to a group id under its own Guid key, with one
 * extra string column, S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("GroupsVisitors")]
    public class GroupVisitorDto : EntityBase
    {
        [Key]
        public Guid IdGroupsVisitors { get; set; }
        public Guid IdVisitors { get; set; }
        public string S { get; set; }
        public Guid IdGroups { get; set; }
    }
}
