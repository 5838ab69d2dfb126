/*
 * Maps TimeZonesGroupsSchedules rows. Besides its own Guid key and a StartDate–EndDate range, each
 * row holds Guids for a device, a group and a time zone. It also holds employee and visitor Guids
 * and Guids named after the employee and visitor schedule tables, all non-nullable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TimeZonesGroupsSchedules")]
    public class TimeZoneGroupScheduleDto : EntityBase
    {
        [Key]
        public Guid IdTimeZonesGroupsSchedules { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdGroups { get; set; }
        public Guid IdTimeZones { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdTimeZonesEmployeesSchedules { get; set; }
        public Guid IdTimeZonesVisitorsSchedules { get; set; }
        public Guid IdVisitors { get; set; }
    }
}
