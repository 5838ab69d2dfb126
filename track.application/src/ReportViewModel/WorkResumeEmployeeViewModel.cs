using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One employee listed in the work summary.
    /// </summary>
    public class WorkResumeEmployeeViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public string Function { get; set; }
    }
}
