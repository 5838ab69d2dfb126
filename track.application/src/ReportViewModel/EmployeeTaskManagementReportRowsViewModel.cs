using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One day (and work code) row of an employee: up to five start/stop pairs as "HH:mm" texts, the
    /// time and the task name in ExtraInfo.
    /// </summary>
    public class EmployeeTaskManagementReportRowsViewModel
    {
        public Guid IdEmployee { get; set; }
        public DateTime Date { get; set; }
        public string WeekDayName { get; set; }
        public string MovEntry1 { get; set; }
        public string MovExit1 { get; set; }
        public string MovEntry2 { get; set; }
        public string MovExit2 { get; set; }
        public string MovEntry3 { get; set; }
        public string MovExit3 { get; set; }
        public string MovEntry4 { get; set; }
        public string MovExit4 { get; set; }
        public string MovEntry5 { get; set; }
        public string MovExit5 { get; set; }
        public string EfectiveHours { get; set; }
        public string ExtraInfo { get; set; }
    }
}
