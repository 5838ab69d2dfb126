/*
 * Maps the Nationality table to a Guid-keyed entity that holds one name string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Nationality")]
    public class NationalityDto : EntityBase
    {
        [Key]
        public Guid IdNationality { get; set; }
        public string Name { get; set; }
    }
}
