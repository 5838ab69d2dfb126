using System;

namespace track.application.ReportViewModel
{
    /// <summary>One day's cell of a report row: its text and the HTML colours it is shown in.</summary>
    public class AbsenceReportDaysViewModel
    {
        public int Day { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public string Value { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
    }
}
