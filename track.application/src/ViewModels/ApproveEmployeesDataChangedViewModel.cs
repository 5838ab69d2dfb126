using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying employee data changed records in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class ApproveEmployeesDataChangedViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The employee data changed DTO from which we derive the data.
        /// </summary>
        public EmployeeDataChangedDto EmployeeDataChanged { get; set; } = new EmployeeDataChangedDto();

        /// <summary>
        /// Employee number.
        /// </summary>
        public int Number { get; set; }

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
        /// Employee ID (proxied from EmployeeDataChanged).
        /// </summary>
        public System.Guid IdEmployee
        {
            // The lookup key for merging is read from the wrapped record, so replacing
            // EmployeeDataChanged also changes which employee is matched.
            get => EmployeeDataChanged.IdEmployees;
            set => EmployeeDataChanged.IdEmployees = value;
        }

        #endregion

        #region Proxied Properties from EmployeeDataChangedDto

        /// <summary>
        /// Employee data changed record ID.
        /// </summary>
        public System.Guid IdEmployeesDataChanged => EmployeeDataChanged.IdEmployeesDataChanged;

        /// <summary>
        /// Name of the changed data.
        /// </summary>
        public string NameType => EmployeeDataChanged.Name;

        /// <summary>
        /// Old value.
        /// </summary>
        public string OldValue => EmployeeDataChanged.OldValue;

        /// <summary>
        /// Value.
        /// </summary>
        public string Value => EmployeeDataChanged.Value;

        #endregion
    }
}
