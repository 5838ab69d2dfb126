/*
 * Maps the MovimentsDirection table to an entity with a Guid key and a name string, both stored as
 * plain columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MovimentsDirection")]
    public class MovimentDirectionDto : EntityBase
    {
        [Key]
        public Guid IdMovimentsDirection { get; set; }
        public string NameMovimentsDirection { get; set; }
    }
}
