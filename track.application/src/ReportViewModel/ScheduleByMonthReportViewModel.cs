using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Monthly schedule grid: one row per employee plus the schedule and reason legends.
    /// </summary>
    public class ScheduleByMonthReportViewModel
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public List<ScheduleByMonthReportEmployeeViewModel> Employees { get; set; } = new List<ScheduleByMonthReportEmployeeViewModel>();
        public List<SchedulesReportScheduleViewModel> Schedules { get; set; } = new List<SchedulesReportScheduleViewModel>();
        public List<SchedulesReportReasonViewModel> Reasons { get; set; } = new List<SchedulesReportReasonViewModel>();
    }
}
