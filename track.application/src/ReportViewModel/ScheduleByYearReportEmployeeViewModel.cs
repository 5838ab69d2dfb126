using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One month row of an employee in the yearly schedule grid.
    /// </summary>
    public class ScheduleByYearReportEmployeeViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int Month { get; set; }
        public List<ScheduleByYearReportDaysViewModel> Days { get; set; } = new List<ScheduleByYearReportDaysViewModel>();
    }
}
