using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One day cell of the monthly schedule grid; the colours are HTML strings.
    /// </summary>
    public class ScheduleByMonthReportDaysViewModel
    {
        public int Day { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public string Value { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
    }
}
