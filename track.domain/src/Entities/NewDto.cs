/*
 * Maps the News table to an entity with a Guid primary key and a single name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("News")]
    public class NewDto : EntityBase
    {
        [Key]
        public Guid IdNews { get; set; }
        public string Name { get; set; }
    }
}
