/*
 * Holds one employee's row of a year's vacation map. Each month has a text column, and a set of
 * year totals follows. Every value is a display string, so the totals are formatted before they
 * reach this row.
 */
using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee row of the vacation map of a year.
    /// </summary>
    public class VacationReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }

        // Vacation days of each month, January (1) to December (12).
        public string GridColumnEmployee1 { get; set; }
        /// <summary>
        /// The column number is the month number, so February's days go in GridColumnEmployee2.
        /// There is no column 0.
        /// </summary>
        public string GridColumnEmployee2 { get; set; }
        public string GridColumnEmployee3 { get; set; }
        public string GridColumnEmployee4 { get; set; }
        public string GridColumnEmployee5 { get; set; }
        public string GridColumnEmployee6 { get; set; }
        public string GridColumnEmployee7 { get; set; }
        public string GridColumnEmployee8 { get; set; }
        public string GridColumnEmployee9 { get; set; }
        public string GridColumnEmployee10 { get; set; }
        public string GridColumnEmployee11 { get; set; }
        public string GridColumnEmployee12 { get; set; }

        // Year totals, formatted "#0.0".
        public string Vacancies { get; set; }
        /// <summary>
        /// With "#0.0", three days show as "3.0" and half a day as "0.5". The leading zero is kept,
        /// and halves stay visible.
        /// </summary>
        public string TotVacancies { get; set; }
        public string Saldo { get; set; }
        public string Enjoyed { get; set; }
        public string NotApproved { get; set; }
        public string Older { get; set; }
        public string AbsencesNextYear { get; set; }
    }
}
