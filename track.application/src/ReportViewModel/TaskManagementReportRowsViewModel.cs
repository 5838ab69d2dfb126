using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One day row of a task: the task total (Code and Name of the task) or one employee's share
    /// (Code is the employee number).
    /// </summary>
    public class TaskManagementReportRowsViewModel
    {
        public Guid IdTaskManagement { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public string EfectiveHours { get; set; }
        public string EfectiveMinutes { get; set; }
        public string ExtraInfo { get; set; }
    }
}
