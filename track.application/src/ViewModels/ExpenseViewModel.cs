using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying expenses in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class ExpenseViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The expense DTO from which we derive the data.
        /// </summary>
        public ExpenseDto Expense { get; set; }

        /// <summary>
        /// Employee ID (proxied from Expense).
        /// </summary>
        public Guid IdEmployee
        {
            // Expense has no default instance, so this key throws until a DTO is assigned,
            // including during merging.
            get => Expense.IdEmployees;
            set => Expense.IdEmployees = value;
        }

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

        #endregion
    }
}
