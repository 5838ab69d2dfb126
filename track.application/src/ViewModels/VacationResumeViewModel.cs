/*
 * Wraps a VacationResumeDto with employee display fields and implements IHasEmployeeDisplayInfo.
 * The id, employee, year, Older and OlderApproved properties read and write straight through to
 * the wrapped object. Name, DepartmentName, PhotoUrl and Number live only on this view model.
 */
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public class VacationResumeViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Initialized to a new object so the pass-through properties work on a fresh instance.
        /// Replacing it with null makes them throw NullReferenceException.
        /// </summary>
        public VacationResumeDto VacationResume { get; set; } = new VacationResumeDto();
        public string Name { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;

        public VacationResumeViewModel() { }

        public System.Guid IdVacationsResume { get { return this.VacationResume.IdVacationsResume; } set { this.VacationResume.IdVacationsResume = value; } }
        public System.Guid IdEmployee { get { return this.VacationResume.IdEmployee; } set { this.VacationResume.IdEmployee = value; } }
        public int Year { get { return this.VacationResume.Year; } set { this.VacationResume.Year = value; } }
        public float Older { get { return this.VacationResume.Older; } set { this.VacationResume.Older = value; } }
        public bool OlderApproved { get { return this.VacationResume.OlderApproved; } set { this.VacationResume.OlderApproved = value; } }
        /// <summary>
        /// Number is stored here, not on VacationResume, so it is not carried in the wrapped
        /// object.
        /// </summary>
        public int Number { get; set; }
    }
}
