/*
 * Stores named settings in the Parameters table. Both Name and Value are strings, so the caller
 * must parse any typed value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Parameters")]
    public class ParameterDto : EntityBase
    {
        [Key]
        public Guid IdParameters { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
