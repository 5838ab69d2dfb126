/*
 * Maps TimeZonesVisitorsSchedules rows with the same shape as the employee schedule entity, but
 * IdVisitors takes the place of IdEmployees. Each row has a StartDate–EndDate range, device and
 * time zone Guids, and an extra string column S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TimeZonesVisitorsSchedules")]
    public class TimeZoneVisitorScheduleDto : EntityBase
    {
        [Key]
        public Guid IdTimeZonesVisitorsSchedules { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdVisitors { get; set; }
        public Guid IdDevices { get; set; }
        public string S { get; set; }
        public Guid IdTimeZones { get; set; }
    }
}
