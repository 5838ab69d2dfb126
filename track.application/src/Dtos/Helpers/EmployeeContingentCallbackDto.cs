/*
 * Carries a contingent id with the start and end dates of its range.
 */
using System;

namespace track.application.Dtos.Helpers
{
    public class EmployeeContingentCallbackDto
    {
        public Guid ContingentId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

}
