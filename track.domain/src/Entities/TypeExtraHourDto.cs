/*
 * Maps TypeExtraHours rows. Each has a Code and Description, a decimal Factor, an integer
 * NumberHours, an IsByPeriod flag, and StartTime and EndTime held as full DateTime values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TypeExtraHours")]
    public class TypeExtraHourDto : EntityBase
    {
        [Key]
        public Guid IdTypeExtraHours { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get; set; }
        public decimal Factor { get; set; }
        /// <summary>
        /// The only nullable Guid here, so a row may carry no by-country link at all.
        /// </summary>
        public Guid? IdTypeExtraHoursByCountry { get; set; }
        public bool IsByPeriod { get; set; }
        public int NumberHours { get; set; }
        public DateTime StartTime { get; set; }
    }
}
