/*
 * Documents table row. It holds a Guid key, document type and employee Guids, a name and a path.
 * ExpirationDate is a non-nullable DateTime, so every row carries a date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Documents")]
    public class DocumentDto : EntityBase
    {
        [Key]
        public Guid IdDocuments { get; set; }
        public Guid IdDocumentsType { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
