using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Yearly schedule grid: twelve rows per employee (one per month) plus the legends.
    /// </summary>
    public class ScheduleByYearReportViewModel
    {
        public int Year { get; set; }
        public List<ScheduleByYearReportEmployeeViewModel> Employees { get; set; } = new List<ScheduleByYearReportEmployeeViewModel>();
        public List<SchedulesReportScheduleViewModel> Schedules { get; set; } = new List<SchedulesReportScheduleViewModel>();
        public List<SchedulesReportReasonViewModel> Reasons { get; set; } = new List<SchedulesReportReasonViewModel>();
    }
}
