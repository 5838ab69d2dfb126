/*
 * Carries an access zone's capacity figures, status and timestamps for reporting, with no logic.
 */
using System;

namespace track.application.Dtos.Helpers
{
    public class ReportAccessZonesCapacityDto
    {
        public int Status { get; set; } = 0;

        public int ActualCapacity { get; set; } = 0;

        public int ActualMaxCapacity { get; set; } = 0;

        /// <summary>
        /// DateTime.Now is read separately for each instance, in local time.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        public DateTime UpdatedAt { get; set; } = DateTime.Now;

        public string Name { get; set; } = "";

        public string StatusText { get; set; } = "";
    }
}
