using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee in one month of the vacations by group report, with a cell per day (1 to 31).
    /// </summary>
    public class VacationByGroupReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public string MonthText { get; set; }
        public List<VacationByGroupDayViewModel> Days { get; set; } = new List<VacationByGroupDayViewModel>();
    }
}
