/*
 * Maps the NGReaders table to an entity that declares only a Guid primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("NGReaders")]
    public class NGReaderDto : EntityBase
    {
        [Key]
        public Guid IdNGReaders { get; set; }
    }
}
