/*
 * Maps the Statistics table with a Guid primary key and a single DateTime column, Date, per row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Statistics")]
    public class StatisticDto : EntityBase
    {
        [Key]
        public Guid IdStatistics { get; set; }
        public DateTime Date { get; set; }
    }
}
