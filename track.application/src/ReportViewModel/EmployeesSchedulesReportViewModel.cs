/*
 * Holds one employee's assigned schedule for a report. The schedule's hours, break hours, work
 * hours and effective days are all strings, formatted before they are assigned.
 */
using System;

namespace track.application.ReportViewModel
{
    public class EmployeesSchedulesReportViewModel
    {
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string ScheduleName { get; set; } = string.Empty;
        public string ScheduleHours { get; set; } = string.Empty;
        public string ScheduleBreakHours { get; set; } = string.Empty;
        public string ScheduleWorkHours { get; set; } = string.Empty;
        public string ScheduleEfectiveDays { get; set; } = string.Empty;
    }
}
