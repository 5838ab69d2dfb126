/*
 * Shapes the week work summary report. It has one header with a label for each weekday, and a list
 * of per-employee rows. Each row holds seven day cells, each with its own text color and back
 * color, followed by week summary text. The three classes carry only data, and filling or reading
 * them is left to callers.
 */
namespace track.application.ReportViewModel
{
    /// <summary>
    /// The view model that represents the Work Resume by Week report
    /// </summary>
    public class WorkResumeByWeekViewModel
    {
        /// <summary>
        /// Has no initializer, so the header is null until a caller assigns it; the data list below
        /// behaves the same way.
        /// </summary>
        public WorkResumeByWeekHeaderViewModel WorkResumeByWeekHeader { get; set; }
        public List<WorkResumeByWeekDataViewModel> WorkResumeByWeekData { get; set; }
    }

    /// <summary>
    /// The view model that represents the header of the Work Resume by Week report
    /// </summary>
    public class WorkResumeByWeekHeaderViewModel
    {
        /// <summary>
        /// Holds one label per weekday for the column titles, and each label starts empty rather
        /// than null.
        /// </summary>
        public string MondayValue { get; set; } = string.Empty;
        public string TuesdayValue { get; set; } = string.Empty;
        public string WednesdayValue { get; set; } = string.Empty;
        public string ThursdayValue { get; set; } = string.Empty;
        public string FridayValue { get; set; } = string.Empty;
        public string SaturdayValue { get; set; } = string.Empty;
        public string SundayValue { get; set; } = string.Empty;
    }

    /// <summary>
    /// The view model that represents the data of the Work Resume by Week report
    /// </summary>
    public class WorkResumeByWeekDataViewModel
    {
        /// <summary>
        /// Identifies the employee of the row. Number, Name, Department and RhEmployeeNumber hold
        /// that employee's display fields.
        /// </summary>
        public System.Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;

        /// <summary>
        /// Each of the seven day columns is a group of three strings: the cell text, its text color
        /// and its back color, all empty by default.
        /// </summary>
        public string GridColumnEmployeeWeekSeg { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSegTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSegBackColor { get; set; } = string.Empty;

        public string GridColumnEmployeeWeekTer { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekTerTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekTerBackColor { get; set; } = string.Empty;

        public string GridColumnEmployeeWeekQua { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuaTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuaBackColor { get; set; } = string.Empty;

        public string GridColumnEmployeeWeekQui { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuiTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekQuiBackColor { get; set; } = string.Empty;

        public string GridColumnEmployeeWeekSex { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSexTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSexBackColor { get; set; } = string.Empty;

        public string GridColumnEmployeeWeekSab { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSabTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekSabBackColor { get; set; } = string.Empty;

        public string GridColumnEmployeeWeekDom { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekDomTextColor { get; set; } = string.Empty;
        public string GridColumnEmployeeWeekDomBackColor { get; set; } = string.Empty;

        /// <summary>
        /// Holds the row's summary values for the week, kept as text rather than numbers.
        /// </summary>
        public string WeekWork { get; set; } = string.Empty;
        public string Observations { get; set; } = string.Empty;
        public string Difference { get; set; } = string.Empty;
    }
}
