using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    /// <summary>
    /// Maps a MailBox row: a Message tied to an employee id and an IdEmployeesSuperior id, with an
    /// OccurrenceDate and a TypeMailBox kept as text.
    /// </summary>
    [Table("MailBox")]
    public class MailBoxDto : EntityBase
    {
        [Key]
        public Guid IdMailBox { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesSuperior { get; set; }
        public string Message { get; set; }
        public DateTime OccurrenceDate { get; set; }
        public string TypeMailBox { get; set; }
    }
}
