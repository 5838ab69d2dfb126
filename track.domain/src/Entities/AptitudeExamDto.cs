/*
 * Maps the AptitudeExams table as a Guid key plus a Name; AptitudeExamEmployeeDto holds a matching
 * IdAptitudeExam column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AptitudeExams")]
    public class AptitudeExamDto : EntityBase
    {
        [Key]
        public Guid IdAptitudeExams { get; set; }
        public string Name { get; set; }
    }
}
