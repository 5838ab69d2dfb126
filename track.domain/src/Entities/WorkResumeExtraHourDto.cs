/*
 * Maps a WorkResumeExtraHours row: a Guid key, the IdWorkResume Guid, a date, an extra-hours
 * value, its approval flag, and a string KResume.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("WorkResumeExtraHours")]
    public class WorkResumeExtraHourDto : EntityBase
    {
        [Key]
        public Guid IdWorkResumeExtraHours { get; set; }
        /// <summary>
        /// Nullable, unlike the other DateTime here, so a row can be stored without a date.
        /// </summary>
        public DateTime? Date { get; set; }
        public DateTime ExtraHours { get; set; }
        public bool ExtraHoursApproved { get; set; }
        public Guid IdWorkResume { get; set; }
        public string KResume { get; set; }
    }
}
