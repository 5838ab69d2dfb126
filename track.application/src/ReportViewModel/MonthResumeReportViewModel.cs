using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Month summary with extra hours: one row per employee and the totals over all of them.
    /// </summary>
    public class MonthResumeReportViewModel
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<MonthResumeWithExtraHoursEmployeeViewModel> Employees { get; set; } = new List<MonthResumeWithExtraHoursEmployeeViewModel>();

        // Totals as "XXh YYmin" texts.
        public string TotalMinWorkHours { get; set; }
        public string TotalWorkHours { get; set; }
        public string TotalUnjustifiedAbsences { get; set; }
        public string TotalJustifiedAbsences { get; set; }
        public string TotalExtraHours { get; set; }
        public string TotalLate { get; set; }
        public double TotalVacations { get; set; }

        // Percentage of required time not worked (may be negative).
        public int Absenteeism { get; set; }
    }
}
