/*
 * Maps a GroupsAccessSchedules row that ties a Date to a time zone id; the row itself holds no
 * group id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("GroupsAccessSchedules")]
    public class GroupAccessScheduleDto : EntityBase
    {
        [Key]
        public Guid IdGroupsAccessSchedules { get; set; }
        public DateTime Date { get; set; }
        public Guid IdTimeZones { get; set; }
    }
}
