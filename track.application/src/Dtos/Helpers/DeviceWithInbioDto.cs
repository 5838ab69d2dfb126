using System;

namespace track.application.Dtos.Helpers
{
    /// <summary>
    /// Basic device information including InBio configuration
    /// </summary>
    public sealed class DeviceWithInbioDto
    {
        /// <summary>Device identifier</summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>Display name</summary>
        public string DisplayName { get; set; } = string.Empty;
        /// <summary>Device unique identifier</summary>
        public Guid IdDevices { get; set; } = Guid.NewGuid();
        /// <summary>Device name</summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>Device type identifier</summary>
        public Guid Type { get; set; } = Guid.Empty;
        /// <summary>Number of InBio doors</summary>
        public string DoorNumber { get; set; } = string.Empty;
    }

    /// <summary>
    /// Device selection with door configuration
    /// </summary>
    public sealed class DeviceDoorsSelectionDto
    {
        /// <summary>Device unique identifier</summary>
        public Guid IdDevices { get; set; } = Guid.Empty;
        /// <summary>Number of InBio doors configured</summary>
        public int DoorsInbio { get; set; } = 0;
    }
}
