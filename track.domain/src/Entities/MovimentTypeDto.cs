/*
 * Maps the MovimentsType table to a Guid-keyed entity that carries one name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MovimentsType")]
    public class MovimentTypeDto : EntityBase
    {
        [Key]
        public Guid IdMovimentsType { get; set; }
        public string Name { get; set; }
    }
}
