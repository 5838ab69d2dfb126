/*
 * Entity bound to the DeviceSchedules table, with a Guid primary key as its only declared column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("DeviceSchedules")]
    public class DeviceScheduleDto : EntityBase
    {
        [Key]
        public Guid IdDeviceSchedules { get; set; }
    }
}
