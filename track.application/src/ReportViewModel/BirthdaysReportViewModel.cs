/*
 * Holds one employee's row in a birthdays report. The birth date is a DateTime and reads as
 * DateTime.MinValue if it is never set.
 */
using System;

namespace track.application.ReportViewModel
{
    public class BirthdaysReportViewModel
    {
        // Employee info
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime DateBirth { get; set; }
        
    }
}
