namespace track.application.ReportViewModel
{
    /// <summary>
    /// Column captions of the weekly schedule grid, Monday to Sunday.
    /// </summary>
    public class ScheduleByWeekHeaderViewModel
    {
        public string MondayValue { get; set; }
        public string TuesdayValue { get; set; }
        public string WednesdayValue { get; set; }
        public string ThursdayValue { get; set; }
        public string FridayValue { get; set; }
        public string SaturdayValue { get; set; }
        public string SundayValue { get; set; }
    }
}
