using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Legend entry of one absence reason shown in a schedule grid.
    /// </summary>
    public class SchedulesReportReasonViewModel
    {
        public Guid IdReason { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
    }
}
