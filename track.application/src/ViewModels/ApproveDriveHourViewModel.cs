using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying drive hour approval in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class ApproveDriveHourViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// Used by the merger as the lookup key; the display fields stay at their defaults when no
        /// match exists.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        /// <summary>
        /// Held as a string, unlike the Guid identifiers elsewhere.
        /// </summary>
        public string IdWorkResume { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public bool DriveHour { get; set; }

        #endregion
    }
}
