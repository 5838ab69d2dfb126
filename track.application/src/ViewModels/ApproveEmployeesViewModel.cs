using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying employees approval in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class ApproveEmployeesViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The employee DTO from which we derive the data.
        /// </summary>
        public EmployeeDto Employee { get; set; } = new EmployeeDto();

        /// <summary>
        /// Employee number.
        /// </summary>
        public int Number
        {
            // Number and Name write into the wrapped EmployeeDto, so the merger overwrites the
            // DTO's own values rather than separate display fields.
            get => Employee.Number;
            set => Employee.Number = value;
        }

        /// <summary>
        /// Employee name.
        /// </summary>
        public string Name
        {
            get => Employee.Name;
            set => Employee.Name = value;
        }

        /// <summary>
        /// Employee photo URL.
        /// </summary>
        public string PhotoUrl { get; set; } = string.Empty;

        /// <summary>
        /// Department name.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// Employee ID (proxied from employee).
        /// </summary>
        public System.Guid IdEmployee
        {
            // Lookup key for merging, read from the wrapped employee.
            get => Employee.IdEmployees;
            set => Employee.IdEmployees = value;
        }

        /// <summary>
        /// Gets or sets the active directory name of the employee.
        /// </summary>
        /// <remarks>Wraps the underlying EmployeeDto.ActiveDirName property.</remarks>
        public string ActiveDirName
        {
            get => Employee.ActiveDirName;
            set => Employee.ActiveDirName = value;
        }

        /// <summary>
        /// Gets or sets the type of approval associated with the employee.
        /// </summary>
        public int TypeOfApproval
        {
            // Stored as a plain int; this class gives no meaning to its values.
            get => Employee.TypeOfApproval;
            set => Employee.TypeOfApproval = value;
        }

        #endregion
    }
}
