using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One subordinate of a chosen superior; the Sup columns hold that superior.
    /// </summary>
    public class EmployeesSubordinateReportViewModel
    {
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int NumberSup { get; set; }
        public string NameSup { get; set; }
    }
}
