using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One work day of an employee and whether it is closed.
    /// </summary>
    public class EmployeesDaysClosedReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public bool Closed { get; set; }
        public DateTime Date { get; set; }
    }
}
