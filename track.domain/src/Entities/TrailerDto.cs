/*
 * Entity for the Trailers table whose own members are just the Guid primary key IdTrailers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Trailers")]
    public class TrailerDto : EntityBase
    {
        [Key]
        public Guid IdTrailers { get; set; }
    }
}
