using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Weekly schedule grid: the header captions and one row per employee.
    /// </summary>
    public class ScheduleByWeekViewModel
    {
        public ScheduleByWeekHeaderViewModel ScheduleByWeekHeader { get; set; } = new ScheduleByWeekHeaderViewModel();
        public List<ScheduleByWeekDataViewModel> ScheduleByWeekData { get; set; } = new List<ScheduleByWeekDataViewModel>();
    }
}
