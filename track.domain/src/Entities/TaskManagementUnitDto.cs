/*
 * Maps rows of the TaskManagementUnits table, declaring only IdTaskManagementUnits as the Guid
 * primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TaskManagementUnits")]
    public class TaskManagementUnitDto : EntityBase
    {
        [Key]
        public Guid IdTaskManagementUnits { get; set; }
    }
}
