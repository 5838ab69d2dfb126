using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Total task time of one employee over the range.
    /// </summary>
    public class EmployeeTaskManagementReportTaskViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepName { get; set; }
        public string RhEmployeeNumber { get; set; }
        public TimeSpan TotalEfectiveHours { get; set; }
    }
}
