using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Tasks by employee: one summary entry per employee with time, and the day rows.
    /// </summary>
    public class EmployeeTaskManagementReportViewModel
    {
        public List<EmployeeTaskManagementReportTaskViewModel> TaskManagement { get; set; } = new List<EmployeeTaskManagementReportTaskViewModel>();
        public List<EmployeeTaskManagementReportRowsViewModel> Rows { get; set; } = new List<EmployeeTaskManagementReportRowsViewModel>();
    }
}
