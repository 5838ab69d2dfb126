namespace track.application.ReportViewModel
{
    /// <summary>
    /// One day cell of the vacations by group report; the colours are HTML strings.
    /// </summary>
    public class VacationByGroupDayViewModel
    {
        public int Day { get; set; }
        public string Value { get; set; }
        public string BackColor { get; set; }
        public string TextColor { get; set; }
    }
}
