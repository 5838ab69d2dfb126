/*
 * Maps rows of the TaskManagementSectors table, declaring only IdTaskManagementSectors as the Guid
 * primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TaskManagementSectors")]
    public class TaskManagementSectorDto : EntityBase
    {
        [Key]
        public Guid IdTaskManagementSectors { get; set; }
    }
}
