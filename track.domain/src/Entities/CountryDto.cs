/*
 * Row of the Country table: a Guid primary key, IdCountry, and a Name string, with other members
 * inherited from EntityBase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Country")]
    public class CountryDto : EntityBase
    {
        [Key]
        public Guid IdCountry { get; set; }
        public string Name { get; set; }
    }
}
