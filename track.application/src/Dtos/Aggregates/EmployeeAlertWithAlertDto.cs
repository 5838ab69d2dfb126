/*
 * Pairs an alert definition with an employee's alert record so both travel as one object.
 */
using track.domain.Entities;

namespace track.application.Dtos.Aggregates
{
    public class EmployeeAlertWithAlertDto
    {
        public AlertDto Alert { get; set; }
        public EmployeeAlertDto EmployeeAlert { get; set; }
    }
}
