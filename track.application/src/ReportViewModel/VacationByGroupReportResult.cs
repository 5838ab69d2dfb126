using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Vacations by group: the selected months, one row per employee and month, and per month the
    /// totals of each day.
    /// </summary>
    public class VacationByGroupReportResult
    {
        public List<SelectedMonthViewModel> SelectedMonths { get; set; } = new List<SelectedMonthViewModel>();
        public List<VacationByGroupReportViewModel> Rows { get; set; } = new List<VacationByGroupReportViewModel>();
        public List<VacationByGroupTotalsRowViewModel> Totals { get; set; } = new List<VacationByGroupTotalsRowViewModel>();
    }
}
