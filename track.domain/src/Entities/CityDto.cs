/*
 * Maps the City table with a Name plus IdCareerFunction and IdContract Guid columns, names that
 * match the keys of CareerFunctionDto and ContractDto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("City")]
    public class CityDto : EntityBase
    {
        [Key]
        public Guid IdCity { get; set; }
        public string Name { get; set; }
        public Guid IdCareerFunction { get; set; }
        public Guid IdContract { get; set; }
    }
}
