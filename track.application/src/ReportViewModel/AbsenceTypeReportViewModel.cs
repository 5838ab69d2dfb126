/*
 * Holds one employee's row in an absence-by-reason report. Every measure column, such as whole
 * days, absence days, absence time and days, is a string that is formatted before it is assigned.
 */
using System;

namespace track.application.ReportViewModel
{
    public class AbsenceTypeReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string EmployeeName { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string Reason { get; set; } = string.Empty;

        /// <summary>
        /// These default to empty strings, so a measure that is never filled shows blank rather
        /// than zero.
        /// </summary>
        public string EntireDays { get; set; } = string.Empty;
        public string AbsenceDays { get; set; } = string.Empty;
        public string AbsenceTime { get; set; } = string.Empty;

        public string Days { get; set; } = string.Empty;
    }
}
