/*
 * DocumentsType table row. Unlike its sibling entities, its Guid key is named Id rather than after
 * the table, and it holds a Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DocumentsType")]
    public class DocumentTypeDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
