using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying employees (empleados) in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class EmployeViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// Minimal row carrying only the display fields the merger fills.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;

        #endregion
    }
}
