namespace track.application.Models
{
    /// <summary>
    /// Represents a user's connection status.
    /// </summary>
    public class UserConnection
    {
        /// <summary>
        /// Gets or sets the identifier of the employee.
        /// </summary>
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// Gets or sets the connection identifier.
        /// </summary>
        public string? ConnectionId { get; set; }
        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        public string? ClientId { get; set; }
        /// <summary>
        /// Gets or sets the date and time when the user connected.
        /// </summary>
        public DateTime ConnectedAt { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Gets or sets a value indicating whether the user is online.
        /// </summary>
        public bool IsOnline { get; set; } = true;
    }
}
