namespace track.application.ReportViewModel
{
    /// <summary>
    /// One month chosen for the vacations by group report.
    /// </summary>
    public class SelectedMonthViewModel
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public string MonthText { get; set; }
    }
}
