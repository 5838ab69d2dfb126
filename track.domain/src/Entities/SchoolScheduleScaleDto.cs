/*
 * Maps the SchoolScheduleScales table to an entity whose only own member is its Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SchoolScheduleScales")]
    public class SchoolScheduleScaleDto : EntityBase
    {
        [Key]
        public Guid IdSchoolScheduleScales { get; set; }
    }
}
