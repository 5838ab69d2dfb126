/*
 * Carries one employee row of the weekly schedule grid. Each weekday has three properties: the
 * cell text and two colours. ScheduleByWeekViewModel pairs a list of these rows with one
 * ScheduleByWeekHeaderViewModel, whose captions run in the same Monday-to-Sunday order.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee row of the weekly schedule grid: per weekday (Seg = Monday ... Dom = Sunday) the
    /// cell text and its HTML text and back colours.
    /// </summary>
    public class ScheduleByWeekDataViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string Observations { get; set; }

        /// <summary>
        /// Each day follows the pattern GridColumnEmployeeWeek + day + suffix. The suffix is empty
        /// for the text, TextColor for the foreground or BackColor for the background, so a view
        /// must set all three for the same day.
        /// </summary>
        public string GridColumnEmployeeWeekSeg { get; set; }
        public string GridColumnEmployeeWeekSegTextColor { get; set; }
        public string GridColumnEmployeeWeekSegBackColor { get; set; }

        public string GridColumnEmployeeWeekTer { get; set; }
        public string GridColumnEmployeeWeekTerTextColor { get; set; }
        public string GridColumnEmployeeWeekTerBackColor { get; set; }

        public string GridColumnEmployeeWeekQua { get; set; }
        public string GridColumnEmployeeWeekQuaTextColor { get; set; }
        public string GridColumnEmployeeWeekQuaBackColor { get; set; }

        public string GridColumnEmployeeWeekQui { get; set; }
        public string GridColumnEmployeeWeekQuiTextColor { get; set; }
        public string GridColumnEmployeeWeekQuiBackColor { get; set; }

        public string GridColumnEmployeeWeekSex { get; set; }
        public string GridColumnEmployeeWeekSexTextColor { get; set; }
        public string GridColumnEmployeeWeekSexBackColor { get; set; }

        public string GridColumnEmployeeWeekSab { get; set; }
        public string GridColumnEmployeeWeekSabTextColor { get; set; }
        public string GridColumnEmployeeWeekSabBackColor { get; set; }

        /// <summary>
        /// Sunday comes last here, but DayOfWeek numbers it 0. When mapping a DayOfWeek value,
        /// Monday (1) goes to Seg, Saturday (6) to Sab and Sunday (0) to Dom.
        /// </summary>
        public string GridColumnEmployeeWeekDom { get; set; }
        public string GridColumnEmployeeWeekDomTextColor { get; set; }
        public string GridColumnEmployeeWeekDomBackColor { get; set; }
    }
}
