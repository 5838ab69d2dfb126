/*
 * Maps TypeExtraHoursByCountry rows. Each has a Code and Description, a decimal Factor, an integer
 * NumberHours, and the Guids IdCountry and IdTypeExtraHours.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TypeExtraHoursByCountry")]
    public class TypeExtraHourByCountryDto : EntityBase
    {
        [Key]
        public Guid IdTypeExtraHoursByCountry { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Decimal, so a factor such as 1.5 is held exactly rather than as a binary float.
        /// </summary>
        public decimal Factor { get; set; }
        public Guid IdCountry { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        public int NumberHours { get; set; }
    }
}
