/*
 * Maps a Warnings row, which holds a Guid primary key and a Title string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Warnings")]
    public class WarningDto : EntityBase
    {
        [Key]
        public Guid IdWarnings { get; set; }
        public string Title { get; set; }
    }
}
