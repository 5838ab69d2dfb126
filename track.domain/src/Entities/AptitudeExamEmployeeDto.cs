/*
 * Maps the AptitudeExamsEmployee table, linking an IdEmployee to an IdAptitudeExam with an exam
 * date and an expiration date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AptitudeExamsEmployee")]
    public class AptitudeExamEmployeeDto : EntityBase
    {
        [Key]
        public Guid IdAptitudeExamsEmployee { get; set; }
        /// <summary>
        /// ExameDate is spelled as it stands; both dates are non-nullable.
        /// </summary>
        public DateTime ExameDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdAptitudeExam { get; set; }
    }
}
