/*
 * Holds one employee's row in a personal-data report. The birth date is a string here rather than
 * a DateTime, so it must be formatted before it is assigned.
 */
using System;

namespace track.application.ReportViewModel
{
    public class EmployeeReportViewModel
    {
        // Employee info
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string DateBirth { get; set; } = string.Empty;
        public string IdentityTicket { get; set; } = string.Empty;
        /// <summary>
        /// The identifier and phone fields default to empty strings, so missing values display
        /// blank.
        /// </summary>
        public string FiscalNumber { get; set; } = string.Empty;
        public string SocialSecurity { get; set; } = string.Empty;
        public string PersonalHousePhone { get; set; } = string.Empty;
    }
}
