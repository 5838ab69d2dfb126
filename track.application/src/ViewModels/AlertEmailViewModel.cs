/*
 * Holds one alert-email row: send details such as recipients, subject, body, attachment path and
 * send date, plus the employee display fields that EmployeeInfoMerger fills by matching
 * IdEmployee.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying AlertsEmails in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class AlertEmailViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// This is the key the merger looks up; if no aggregate matches, Number, Name, PhotoUrl and
        /// DepartmentName keep their defaults of 0 and empty strings.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public Guid IdAlertsEmail { get; set; }
        public Guid IdEmployeesAlerts { get; set; }
        public Guid IdAlerts { get; set; }
        public DateTime DateSend { get; set; }
        public int Number { get; set; } = 0;
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        /// <summary>
        /// The recipients are kept as a single string; this class neither splits nor checks the
        /// addresses.
        /// </summary>
        public string EmailsToSend { get; set; } = string.Empty;
        public string SubjecToSend { get; set; } = string.Empty;
        public string BodyToSend { get; set; } = string.Empty;
        public string AttachPath { get; set; } = string.Empty;

        #endregion
    }
}
