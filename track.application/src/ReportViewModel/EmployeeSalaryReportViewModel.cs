/*
 * Holds one dated salary total for an employee. Its key is named IdEmployees, unlike the
 * IdEmployee used by the sibling report rows, so mapping by name must use this spelling.
 */
using System;

namespace track.application.ReportViewModel
{
    public class EmployeeSalaryReportViewModel
    {
        // Employee info
        public Guid IdEmployees { get; set; }
        
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        /// <summary>
        /// Total is a float that starts at zero.
        /// </summary>
        public float Total { get; set; } = 0f;
        
    }
}
