/*
 * Maps rows of the SportClassEntries table, declaring only IdSportClassEntries as the Guid primary
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("SportClassEntries")]
    public class SportClassEntryDto : EntityBase
    {
        [Key]
        public Guid IdSportClassEntries { get; set; }
    }
}
