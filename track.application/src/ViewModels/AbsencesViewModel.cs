using System;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying absences (ausencias) in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class AbsencesViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The absence with reason aggregate containing all related data.
        /// </summary>
        public AbsenceWithReasonDto AbsenceWithReason { get; set; } = new AbsenceWithReasonDto();

        /// <summary>
        /// Employee name.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Employee photo URL.
        /// </summary>
        public string PhotoUrl { get; set; } = string.Empty;

        /// <summary>
        /// Department name.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// Name of who approved the absence.
        /// </summary>
        public string WhoApproved { get; set; } = string.Empty;

        #endregion

        #region Proxied Properties from Absence

        /// <summary>
        /// The absence ID.
        /// </summary>
        public Guid IdAbsences
        {
            // Every proxied property reads and writes through AbsenceWithReason.Absence, so
            // assigning a null aggregate or one with a null Absence makes these accessors throw.
            get => AbsenceWithReason.Absence.IdAbsences;
            set => AbsenceWithReason.Absence.IdAbsences = value;
        }

        /// <summary>
        /// Employee ID.
        /// </summary>
        public Guid IdEmployee
        {
            // The merger matches employee display data on this value, which lives in the wrapped
            // absence rather than in this view model.
            get => AbsenceWithReason.Absence.IdEmployees;
            set => AbsenceWithReason.Absence.IdEmployees = value;
        }

        /// <summary>
        /// Employee number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Indicates if the absence is approved.
        /// </summary>
        public bool Approved
        {
            get => AbsenceWithReason.Absence.Approved;
            set => AbsenceWithReason.Absence.Approved = value;
        }

        /// <summary>
        /// Indicates if the absence was approved by a superior.
        /// </summary>
        public bool ApprovedBySuperior
        {
            // Kept separate from Approved; setting one never changes the other.
            get => AbsenceWithReason.Absence.ApprovedBySuperior;
            set => AbsenceWithReason.Absence.ApprovedBySuperior = value;
        }

        /// <summary>
        /// Start date of the absence.
        /// </summary>
        public DateTime StartDate
        {
            get => AbsenceWithReason.Absence.StartDate;
            set => AbsenceWithReason.Absence.StartDate = value;
        }

        /// <summary>
        /// End date of the absence.
        /// </summary>
        public DateTime EndDate
        {
            get => AbsenceWithReason.Absence.EndDate;
            set => AbsenceWithReason.Absence.EndDate = value;
        }

        /// <summary>
        /// Absence reason name (proxied from Reason).
        /// </summary>
        public string ReasonName
        {
            // Reads from Reason, not Absence, so a null Reason on the aggregate throws here even
            // when Absence is set.
            get => AbsenceWithReason.Reason.Name;
            set => AbsenceWithReason.Reason.Name = value;
        }

        /// <summary>
        /// Comments for the absence.
        /// </summary>
        public string Comments
        {
            get => AbsenceWithReason.Absence.Comments;
            set => AbsenceWithReason.Absence.Comments = value;
        }

        #endregion
    }
}
