using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One row per employee; Days holds the per-day columns and the summary strings follow them.
    /// </summary>
    public class DaysHoursReportViewModel
    {
        // Employee info
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;

       
        
        /// <summary>
        /// Starts empty rather than null, so report code can add days or loop without a check.
        /// </summary>
        public List<DaysHoursReportViewModelDaysViewModel> Days { get; set; } = new List<DaysHoursReportViewModelDaysViewModel>();   

        // Summary columns
        public string MinWorkHours { get; set; } = string.Empty;      // Horas Mínimas de Trabalho
        public string TotalWorkHours { get; set; } = string.Empty;    // Total de Horas de Trabalho
        public string TotalExtraHours { get; set; } = string.Empty;   // Total de Horas de Trabalho a mais
        
    }
}
