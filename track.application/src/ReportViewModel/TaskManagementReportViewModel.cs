using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Task report: one summary entry per task with time, and the day rows (task totals, then the
    /// employee detail rows when asked for).
    /// </summary>
    public class TaskManagementReportViewModel
    {
        public List<TaskManagementReportTaskViewModel> TaskManagement { get; set; } = new List<TaskManagementReportTaskViewModel>();
        public List<TaskManagementReportRowsViewModel> Rows { get; set; } = new List<TaskManagementReportRowsViewModel>();
    }
}
