/*
 * Holds one movement entry in an employee report: the employee and department, when the movement
 * happened, the movement type name, the justification and the device name.
 */
using System;

namespace track.application.ReportViewModel
{
    public class EmployeeMovimentsReportViewModel
    {
        // Employee info
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string MtName { get; set; } = string.Empty;
        public string Justification { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
        
    }
}
