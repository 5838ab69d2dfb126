/*
 * Maps a WarningsDocuments row: a Guid key, the IdWarnings Guid it is filed under, and the
 * document's name as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("WarningsDocuments")]
    public class WarningDocumentDto : EntityBase
    {
        [Key]
        public Guid IdWarningsDocuments { get; set; }
        public Guid IdWarnings { get; set; }
        public string DocumentName { get; set; }
    }
}
