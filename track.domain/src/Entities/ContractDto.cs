/*
 * Maps the Contracts table as a Guid key plus a Name; CityDto holds a matching IdContract column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Contracts")]
    public class ContractDto : EntityBase
    {
        [Key]
        public Guid IdContract { get; set; }
        public string Name { get; set; }
    }
}
