/*
 * Holds one row of a work-resume list: hour totals as ready-made strings and closed flags, plus
 * employee display fields that EmployeeInfoMerger fills by matching IdEmployee.
 */
using System;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying employee work resume in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class EmployeeWorkResumeViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        public Guid IdEmployee { get; set; }
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        /// <summary>
        /// The hour values are plain strings set by the caller; nothing here formats or parses
        /// them, unlike EmployeeTreatmentViewModel.
        /// </summary>
        public string MinWorkHours { get; set; } = string.Empty;
        public string EfectiveWorkHours { get; set; } = string.Empty;
        public string ExtraHours { get; set; } = string.Empty;
        public string BalanceHours { get; set; } = string.Empty;
        public bool Closed { get; set; }
        public bool ClosedToEmployees { get; set; }

        #endregion
    }
}
