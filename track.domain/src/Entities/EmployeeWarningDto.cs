/*
 * Maps an EmployeeWarnings row tying an employee id to a warning id and a warning document id,
 * recording whether and when it was read and when it was downloaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeeWarnings")]
    public class EmployeeWarningDto : EntityBase
    {
        [Key]
        public Guid IdEmployeeWarnings { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// This is non-nullable, so an unread row still holds a date, DateTime.MinValue by default;
        /// the Readed flag is the field that tells read from unread.
        /// </summary>
        public DateTime DateReaded { get; set; }
        public DateTime DateDownload { get; set; }
        public Guid IdWarnings { get; set; }
        public bool Readed { get; set; }
        public string Download { get; set; }
        public Guid IdWarningsDocuments { get; set; }
    }
}
