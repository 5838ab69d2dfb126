/*
 * Maps a WorkInformation row, which holds a Guid key and a Name. WorkResumeDto carries an
 * IdWorkInformation Guid of the same name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("WorkInformation")]
    public class WorkInformationDto : EntityBase
    {
        [Key]
        public Guid IdWorkInformation { get; set; }
        public string Name { get; set; }
    }
}
