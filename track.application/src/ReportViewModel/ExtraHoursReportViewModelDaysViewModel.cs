using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One day cell of the extra hours report; the colours are HTML strings.
    /// </summary>
    public class ExtraHoursReportViewModelDaysViewModel
    {
        public int Day { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public string Value { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
    }
}
