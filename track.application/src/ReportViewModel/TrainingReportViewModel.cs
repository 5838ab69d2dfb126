using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// Training time of one employee in a year; TotalStr is the "hh:mm" text built by the query.
    /// </summary>
    public class TrainingReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepName { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string TotalStr { get; set; }
    }
}
