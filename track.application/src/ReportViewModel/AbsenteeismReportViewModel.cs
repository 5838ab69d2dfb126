/*
 * Holds one employee's absenteeism row. Days worked, minimum hours, absences, faults and the
 * percentage are all strings, while AbsenteeismTotalsDto, the totals object alongside these rows
 * in AbsenteeismReportResult, keeps its totals as TimeSpan values.
 */
using System;

namespace track.application.ReportViewModel
{
    public class AbsenteeismReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string DaysWork { get; set; } = string.Empty;
        public string MinWorkHours { get; set; } = string.Empty;
        public string Absences { get; set; } = string.Empty;
        public string TotalFaults { get; set; } = string.Empty;
        public string Absenteeism { get; set; } = string.Empty;
    }
}
