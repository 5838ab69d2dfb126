using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// A class to represent Dto information.
    /// </summary>
    public class ApprovalInfoDto
    {
        /// <summary>
        /// Gets or sets a value indicating whether action has been taken.
        /// </summary>
        public bool HasApproved { get; set; }

        /// <summary>
        /// Gets or sets the names of the approvers.
        /// </summary>
        public string? ApprovedByNames { get; set; }
    }
}
