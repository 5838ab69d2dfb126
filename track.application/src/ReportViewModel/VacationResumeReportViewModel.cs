/*
 * Holds one employee's identity columns and yearly vacation figures for display, with no logic of
 * its own.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Vacation summary of one employee for a year; the numbers are texts formatted "#0.0".
    /// </summary>
    public class VacationResumeReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }

        /// <summary>
        /// These values are strings, so they compare as text: "10.0" sorts before "9.0". Parse them
        /// back to numbers before sorting or summing.
        /// </summary>
        public string Expected { get; set; }
        public string Older { get; set; }
        public string Total { get; set; }
        public string Approved { get; set; }
        public string AbsencesYear { get; set; }
        public string Balance { get; set; }
        public string Enjoyed { get; set; }
        public string AbsencesNextYear { get; set; }
    }
}
