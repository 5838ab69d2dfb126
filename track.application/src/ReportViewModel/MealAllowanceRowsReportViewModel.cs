using System;

namespace track.application.ReportViewModel
{
    /// <summary>One day of an employee in the meal allowance report: the first four punches, the schedule, the effective hours and the discounts.</summary>
    public class MealAllowanceRowsReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public DateTime Date { get; set; }
        public string M1 { get; set; }
        public string M2 { get; set; }
        public string M3 { get; set; }
        public string M4 { get; set; }
        public string Schedule { get; set; }
        public string Effective { get; set; }
        public string Discounts { get; set; }
    }
}
