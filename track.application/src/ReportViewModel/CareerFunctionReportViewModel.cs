using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One career function an employee holds on the asked date.
    /// </summary>
    public class CareerFunctionReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string DepName { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string CareerFunction { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
