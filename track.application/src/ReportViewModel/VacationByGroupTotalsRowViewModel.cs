namespace track.application.ReportViewModel
{
    /// <summary>
    /// Totals of one month: vacation days approved and not approved on each day. Index 0 is day 1;
    /// the arrays hold 31 entries so every day of any month can be added to.
    /// </summary>
    public class VacationByGroupTotalsRowViewModel
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string MonthText { get; set; }
        public double[] ApprovedByDay { get; set; } = new double[31];
        public double[] NotApprovedByDay { get; set; } = new double[31];
    }
}
