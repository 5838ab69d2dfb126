/*
 * Wraps a VacationDto with employee display fields and implements IHasEmployeeDisplayInfo. Most
 * properties forward reads and writes to the wrapped Vacation. Name, PhotoUrl, DepartmentName,
 * Number and WhoApproved are stored on this object only.
 */
using track.application.Interfaces;
using track.domain.Entities;
    
namespace track.application.ViewModels
{
    public class VacationViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Vacation has no initializer, unlike VacationResumeViewModel. It must be assigned before
        /// any pass-through property is read or set, or a NullReferenceException follows.
        /// </summary>
        public VacationDto Vacation { get; set;  }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;

        public System.Guid IdVacations { get { return this.Vacation.IdVacations; } set { this.Vacation.IdVacations = value; } }
        /// <summary>
        /// IdEmployee maps to the DTO's IdEmployees property, so the interface-facing name differs
        /// from the stored one.
        /// </summary>
        public System.Guid IdEmployee { get { return this.Vacation.IdEmployees; } set { this.Vacation.IdEmployees = value; } }
        public System.Guid TypeVacation { get { return this.Vacation.TypeVacation; } set { this.Vacation.TypeVacation = value; } }
        public System.DateTime DateOfProccess { get { return this.Vacation.DateOfProccess; } set { this.Vacation.DateOfProccess = value; } }
        public System.DateTime StartDate { get { return this.Vacation.StartDate; } set { this.Vacation.StartDate = value; } }
        public System.DateTime EndDate { get { return this.Vacation.EndDate; } set { this.Vacation.EndDate = value; } }
        public float NumberDays { get { return this.Vacation.NumberDays; } set { this.Vacation.NumberDays = value; } }
        public string Observations { get { return this.Vacation.Observations; } set { this.Vacation.Observations = value; } }
        public bool Approved { get { return this.Vacation.Approved; } set { this.Vacation.Approved = value; } }
        public bool ApprovedBySuperior { get { return this.Vacation.ApprovedBySuperior; } set { this.Vacation.ApprovedBySuperior = value; } }
        /// <summary>
        /// Number and WhoApproved are kept here rather than on Vacation, so changing them does not
        /// reach the wrapped DTO.
        /// </summary>
        public int Number { get; set; }
        public string WhoApproved { get; set; } = string.Empty;
    }
}
