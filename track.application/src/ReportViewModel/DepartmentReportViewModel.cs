namespace track.application.ReportViewModel
{
    /// <summary>
    /// One department group of a report grouped by department.
    /// </summary>
    public class DepartmentReportViewModel
    {
        public string DepName { get; set; }
    }
}
