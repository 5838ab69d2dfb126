using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Legend entry of one schedule shown in a schedule grid.
    /// </summary>
    public class SchedulesReportScheduleViewModel
    {
        public Guid IdSchedule { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public string EntryExitDescription { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
    }
}
