/*
 * Entity for the SpacePlaces table whose own members are just the Guid primary key IdSpacePlaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SpacePlaces")]
    public class SpacePlaceDto : EntityBase
    {
        [Key]
        public Guid IdSpacePlaces { get; set; }
    }
}
