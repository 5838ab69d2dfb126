namespace track.application.Dtos.Reports
{
    /// <summary>
    /// Represents a report of access visitor movements for a visitor.
    /// </summary>
    public sealed class ReportAccessVisitorsTimeDto
    {
        /// <summary>
        /// Gets or sets the unique identifier for the visitor.
        /// </summary>
        public Guid IdVisitors { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the visitor number.
        /// </summary>
        public int Number { get; set; } = 0;

        /// <summary>
        /// Gets or sets the name of the visitor.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        public string DeviceName { get; set; } = "";

        /// <summary>
        /// Gets or sets the entry movement of the visitor.
        /// </summary>
        public DateTime EntryMovement { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the exit movement of the visitor
        /// </summary>
        public DateTime? ExitMovement { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the total time of the visitor in the establishment.
        /// </summary>
        public string TotalTime { get; set; } = "";
    }
}
