/*
 * Maps TaskManagement rows. Each has a Guid key, a Code and a Name string, and an IdParent Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TaskManagement")]
    public class TaskManagementDto : EntityBase
    {
        [Key]
        public Guid IdTaskManagement { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Non-nullable, so a row cannot store null in IdParent.
        /// </summary>
        public Guid IdParent { get; set; }
        public string Name { get; set; }
    }
}
