using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Total time of one task over the range.
    /// </summary>
    public class TaskManagementReportTaskViewModel
    {
        public Guid IdTaskManagement { get; set; }
        public string Name { get; set; }
        public TimeSpan TotalEfectiveHours { get; set; }
    }
}
