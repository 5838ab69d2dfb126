using System;

namespace track.application.ReportViewModel
{
    /// <summary>
    /// One change of an employee field. The first block comes from the query; ValueText, OldValueText
    /// and NameType are filled by the report logic (names in place of ids, and the field caption).
    /// </summary>
    public class EmployeesDataChangedHistoricReportViewModel
    {
        public Guid IdEmployeesDataChanged { get; set; }
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string NameField { get; set; }
        public string Value { get; set; }
        public string OldValue { get; set; }
        public bool Approved { get; set; }
        public DateTime Date { get; set; }
        public string UserName { get; set; }

        public string ValueText { get; set; }
        public string OldValueText { get; set; }
        public string NameType { get; set; }
    }
}
