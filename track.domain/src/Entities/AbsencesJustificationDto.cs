/*
 * Maps the AbsencesJustification table: each row keeps a file's raw content in JustificationBytes
 * with its JustificationName, tied to an absence through IdAbsences and to an employee through
 * IdEmployees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AbsencesJustification")]
    public class AbsencesJustificationDto : EntityBase
    {
        [Key]
        public Guid IdAbsencesJustification { get; set; }
        public Guid IdAbsences { get; set; }
        public Guid IdEmployees { get; set; }
        public byte[] JustificationBytes { get; set; }
        public string JustificationName { get; set; }
    }
}
