namespace track.application.Models
{
    /// <summary>
    /// Represents a chat room.
    /// </summary>
    public class ChatRoom
    {
        /// <summary>
        /// Gets or sets the unique identifier for the chat room.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// Gets or sets the name of the chat room.
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// Gets or sets the list of participant IDs in the chat room.
        /// </summary>
        public List<string> ParticipantIds { get; set; } = new List<string>();
        /// <summary>
        /// Gets or sets the date and time when the chat room was created.
        /// </summary>
        public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Gets or sets a value indicating whether the chat room is active.
        /// </summary>
        public bool IsActive { get; set; } = true;
    }
}
