using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// Represents a report of access movements for an employee.
    /// </summary>
    public sealed class ReportAccessMovementsDto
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
        /// Gets or sets the date of the movement.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets the date part of the movement.
        /// </summary>
        public DateTime Date2 { get { return this.Date.Date; } }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        public string DeviceName { get; set; } = "";

        /// <summary>
        /// Gets or sets the movement direction.
        /// </summary>
        public string MovimentDirection { get; set; } = "";
    }
}
