/*
 * Maps the NewTypes table to an entity with a Guid primary key and a single name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("NewTypes")]
    public class NewTypeDto : EntityBase
    {
        [Key]
        public Guid IdNewTypes { get; set; }
        public string Name { get; set; }
    }
}
