using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// Represents a view model for an attachment.
    /// </summary>
    public class AttachmentViewModel
    {
        /// <summary>
        /// Gets or sets the name of the attachment.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Gets or sets the path of the attachment.
        /// </summary>
        public string? Path { get; set; }
 
        /// <summary>
        /// Gets or sets the extension of the attachment.
        /// </summary>
        public string? Extension { get; set; }

    }
}
