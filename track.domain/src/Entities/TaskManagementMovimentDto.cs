/*
 * Maps TaskManagementMoviments rows. Card and task numbers are stored as strings, alongside an Ip
 * string and a DateTime. Type and State are plain integers with no enum limiting their values.
 */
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
        public string CardNumber { get; set; }
        public string TaskNumber { get; set; }
        public string Ip { get; set; }
        public DateTime Date { get; set; }
        public int Type { get; set; }
        public int State { get; set; }
    }
}
