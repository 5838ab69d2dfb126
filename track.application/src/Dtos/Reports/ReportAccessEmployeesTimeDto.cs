namespace track.application.Dtos.Reports
{
    /// <summary>
    /// Represents a report of access employee movements for an employee.
    /// </summary>
    public sealed class ReportAccessEmployeesTimeDto
    {
        /// <summary>
        /// Gets or sets the unique identifier for the employee.
        /// </summary>
        public Guid IdEmployees { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the employee number.
        /// </summary>
        public int Number { get; set; } = 0;

        /// <summary>
        /// Gets or sets the name of the employee.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the department.
        /// </summary>
        public string DepartmentName { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        public string DeviceName { get; set; } = "";

        /// <summary>
        /// Gets or sets the entry movement of the employee.
        /// </summary>
        public DateTime EntryMovement { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the exit movement of the employee
        /// </summary>
        public DateTime? ExitMovement { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the total time of the employee in the establishment.
        /// </summary>
        public string TotalTime { get; set; } = "";
    }
}
