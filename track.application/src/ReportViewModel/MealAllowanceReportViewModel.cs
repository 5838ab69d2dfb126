/*
 * Groups a meal allowance report into a list of employee summaries and a list of rows. Each
 * employee summary keeps its discount and credit totals as integers that start at zero.
 */
using System;
using System.Collections.Generic;

namespace track.application.ReportViewModel
{
    public class MealAllowanceReportViewModel
    {
        /// <summary>
        /// Both lists have no initializer and stay null until assigned, unlike the list defaults in
        /// the other report models.
        /// </summary>
        public List<MealAllowanceEmployeesReportViewModel> Employees { get; set; }
        public List<MealAllowanceRowsReportViewModel> Rows { get; set; }
    }

    public class MealAllowanceEmployeesReportViewModel
    {
        public Guid IdEmployee { get; set; }
        
        public int Number { get; set; } 
        public string Name { get; set; } = string.Empty;
        public string DepName { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;

        
        public int TotalDiscounts { get; set; } = 0;
        public int TotalCredit { get; set; } = 0;
        
    }

   
    
}
