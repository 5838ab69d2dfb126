/*
 * Carries one employee's identity fields and month figures as display texts.
 * MonthResumeReportViewModel keeps one of these per employee in its Employees list, beside the
 * month totals it holds itself.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee row of the month summary; all values are display texts.
    /// </summary>
    public class MonthResumeWithExtraHoursEmployeeViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }

        /// <summary>
        /// From Count to Observations every figure is a string, so sums like the parent's totals
        /// cannot be taken from these without parsing them back.
        /// </summary>
        public string Count { get; set; }
        public string DaysWork { get; set; }
        public string Holidays { get; set; }
        public string MinWorkHours { get; set; }
        public string TotalWorkHours { get; set; }
        public string TotalExtraHours { get; set; }
        public string TotalLate { get; set; }
        public string JustifiedAbsences { get; set; }
        /// <summary>
        /// Named InjustifiedAbsences here, while the parent's total is TotalUnjustifiedAbsences, so
        /// bindings must use each name as it stands.
        /// </summary>
        public string InjustifiedAbsences { get; set; }
        public string JustifyString { get; set; }
        public string Observations { get; set; }
    }
}
