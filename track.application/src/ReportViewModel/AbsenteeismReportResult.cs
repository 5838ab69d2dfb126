/*
 * Pairs an absenteeism report's per-employee rows with one totals object. Both start non-null, so
 * an empty report still has an empty list and zeroed totals.
 */
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;

namespace track.application.ReportViewModel
{
    public class AbsenteeismReportResult
    {
        public List<AbsenteeismReportViewModel> Items { get; set; } = new List<AbsenteeismReportViewModel>();
        public AbsenteeismTotalsDto Totals { get; set; } = new AbsenteeismTotalsDto();
    }

    public class AbsenteeismTotalsDto
    {
        public TimeSpan TotalMinHours { get; set; } = TimeSpan.Zero;
        public TimeSpan TotalAbsences { get; set; } = TimeSpan.Zero;
        public TimeSpan TotalFault { get; set; } = TimeSpan.Zero;
        /// <summary>
        /// The percentage total is text that defaults to "0%", unlike the TimeSpan totals beside
        /// it.
        /// </summary>
        public string TotalAbsenteeism { get; set; } = "0%";
    }
}
