/*
 * Maps the CareerFunction table as a Guid key plus a Name; CityDto holds a matching
 * IdCareerFunction column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CareerFunction")]
    public class CareerFunctionDto : EntityBase
    {
        [Key]
        public Guid IdCareerFunction { get; set; }
        public string Name { get; set; }
    }
}
