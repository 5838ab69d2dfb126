/*
 * Maps the AcademicDegree table as a Guid key plus a Name column, with nothing else declared here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AcademicDegree")]
    public class AcademicDegreeDto : EntityBase
    {
        [Key]
        public Guid IdAcademicDegree { get; set; }
        public string Name { get; set; }
    }
}
