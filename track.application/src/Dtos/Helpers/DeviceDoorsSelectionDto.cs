namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// A class to represent the device doors selection.
    /// </summary>
    public class DeviceDoorsSelectionDto
    {
        /// <summary>
        /// Gets or sets the identifier of the device.
        /// </summary>
        public Guid IdDevices { get; set; }

        /// <summary>
        /// Gets or sets the doors in Inbio or regular.
        /// </summary>
        public int DoorsInbio { get; set; }
    }
}
