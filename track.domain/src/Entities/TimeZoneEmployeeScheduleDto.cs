/*
 * Maps TimeZonesEmployeesSchedules rows. Each ties an IdEmployees, an IdDevices and an IdTimeZones
 * Guid to a StartDate and EndDate. All three Guids and both dates are non-nullable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TimeZonesEmployeesSchedules")]
    public class TimeZoneEmployeeScheduleDto : EntityBase
    {
        [Key]
        public Guid IdTimeZonesEmployeesSchedules { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdDevices { get; set; }
        public Guid IdTimeZones { get; set; }
    }
}
