/*
 * Maps a VisitorsPicture row with three members: a Guid key, an IdVisitors Guid and one string
 * column named S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorsPicture")]
    public class VisitorPictureDto : EntityBase
    {
        [Key]
        public Guid IdVisitorsPictures { get; set; }
        public Guid IdVisitors { get; set; }
        public string S { get; set; }
    }
}
