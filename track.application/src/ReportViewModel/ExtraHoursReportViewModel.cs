using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee row of the extra hours report: one cell per day of the range and the total.
    /// </summary>
    public class ExtraHoursReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public List<ExtraHoursReportViewModelDaysViewModel> Days { get; set; } = new List<ExtraHoursReportViewModelDaysViewModel>();
        public string TotalExtraHours { get; set; }
    }
}
