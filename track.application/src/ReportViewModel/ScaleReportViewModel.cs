using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One profile (scale) assignment of an employee that overlaps the asked range.
    /// </summary>
    public class ScaleReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string ProfileName { get; set; }
        public DateTime DataInit { get; set; }
        public DateTime DataEnd { get; set; }
    }
}
