/*
 * Carries one employee row of the monthly schedule grid. Each day is held twice: once as a
 * coloured cell in Days, and once as a plain text property Day01 to Day31 that the report logic
 * fills from those cells by name. ScheduleByMonthReportViewModel keeps one row per employee beside
 * the schedule and reason legends that explain the cell texts.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee row of the monthly schedule grid: the day cells, the month totals (as texts) and
    /// the day texts again as Day01..Day31.
    /// </summary>
    public class ScheduleByMonthReportEmployeeViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string Dep { get; set; }
        public string RhEmployeeNumber { get; set; }
        /// <summary>
        /// Starts as an empty list, so cells can be added without a null check.
        /// </summary>
        public List<ScheduleByMonthReportDaysViewModel> Days { get; set; } = new List<ScheduleByMonthReportDaysViewModel>();

        /// <summary>
        /// The month totals arrive as ready texts and are shown as given. No arithmetic is done on
        /// them here.
        /// </summary>
        public string NumberSchedules { get; set; }
        public string NumberHoursSchedule { get; set; }
        public string NumberHoursExpected { get; set; }
        public string NumberHoursVacations { get; set; }
        public string Vacations { get; set; }
        public string DayOff { get; set; }
        public string Balance { get; set; }
        public string BalanceMonthBefore { get; set; }

        // The report logic copies Days[i].Value into Day01..Day31 by reflection (name "Day{0:00}").
        public string Day01 { get; set; }
        /// <summary>
        /// The two-digit form matters. "Day{0:00}" turns day 7 into "Day07", so a property renamed
        /// to Day7 would no longer match the name the copy looks for.
        /// </summary>
        public string Day02 { get; set; }
        public string Day03 { get; set; }
        public string Day04 { get; set; }
        public string Day05 { get; set; }
        public string Day06 { get; set; }
        public string Day07 { get; set; }
        public string Day08 { get; set; }
        public string Day09 { get; set; }
        public string Day10 { get; set; }
        public string Day11 { get; set; }
        public string Day12 { get; set; }
        public string Day13 { get; set; }
        public string Day14 { get; set; }
        public string Day15 { get; set; }
        public string Day16 { get; set; }
        public string Day17 { get; set; }
        public string Day18 { get; set; }
        public string Day19 { get; set; }
        public string Day20 { get; set; }
        public string Day21 { get; set; }
        public string Day22 { get; set; }
        public string Day23 { get; set; }
        public string Day24 { get; set; }
        public string Day25 { get; set; }
        public string Day26 { get; set; }
        public string Day27 { get; set; }
        public string Day28 { get; set; }
        public string Day29 { get; set; }
        public string Day30 { get; set; }
        /// <summary>
        /// A slot with no cell copied into it keeps null, the default for a string property.
        /// </summary>
        public string Day31 { get; set; }
    }
}
