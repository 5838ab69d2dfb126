/*
 * Maps the MovimentLogs table to an entity whose only own property is its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MovimentLogs")]
    public class MovimentLogDto : EntityBase
    {
        [Key]
        public Guid IdMovimentLogs { get; set; }
    }
}
