/*
 * Maps the WarningsDocumentsEmployees table. Its only key property has the same name as
 * WarningDocumentDto's key, but it belongs to this separate table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("WarningsDocumentsEmployees")]
    public class WarningDocumentEmployeeDto : EntityBase
    {
        [Key]
        public Guid IdWarningsDocuments { get; set; }
    }
}
