/*
 * Holds one employee's status for a warning document: its title and file name, and whether and
 * when it was downloaded and read.
 */
using System;

namespace track.application.ReportViewModel
{
    public class WarningDocumentEmployeeReportViewModel
    {
        // Employee info
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; }

        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;

        public string Title { get; set; } = string.Empty;
        public string DocumentName { get; set; } = string.Empty;
        public bool Download { get; set; } = false;
        /// <summary>
        /// The dates are nullable and kept separate from the Download and Readed flags, so nothing
        /// here keeps a true flag paired with a date.
        /// </summary>
        public DateTime? DateDownload { get; set; }

        public bool Readed { get; set; } = false;
        public DateTime? DateReaded { get; set; }
    }
}
