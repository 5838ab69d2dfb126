/*
 * Maps rows of the TaskManagementProfiles table, declaring only IdTaskManagementProfiles as the
 * Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TaskManagementProfiles")]
    public class TaskManagementProfileDto : EntityBase
    {
        [Key]
        public Guid IdTaskManagementProfiles { get; set; }
    }
}
