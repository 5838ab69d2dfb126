using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TaskManagementMoviments")]
    public class TaskManagementMovimentDto : EntityBase
    {
        [Key]
        public Guid IdTaskManagementMoviments { get; set; }
    }
}
