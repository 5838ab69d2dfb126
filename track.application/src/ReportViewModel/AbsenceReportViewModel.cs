/*
 * Holds one employee's row in an absence report. It carries the identity columns, a per-day list
 * and summary totals that are stored as preformatted text.
 */
using System.Collections.Generic;
using System;

namespace track.application.ReportViewModel
{
    public class AbsenceReportViewModel
    {
        public System.Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public List<AbsenceReportDaysViewModel> Days { get; set; } = new List<AbsenceReportDaysViewModel>();
        public string Vacancies { get; set; } = "0";
        /// <summary>
        /// These totals start as "00:00" strings rather than TimeSpan values, so an employee with
        /// no data still shows a zero, and callers must assign already-formatted text.
        /// </summary>
        public string InjustAbsences { get; set; } = "00:00";
        public string JustAbsences { get; set; } = "00:00";
    }
}
