/*
 * Turns each DTO into its list view model by assigning the DTO to the model's wrapping property,
 * so the model's proxy properties read the DTO that was passed in. The overload is chosen by DTO
 * type. Each CreateMany maps its sequence through the matching Create and returns a List. Employee
 * display fields are not filled here; EmployeeInfoMerger.MergeEmployeeDisplayInfo sets them on
 * models that implement IHasEmployeeDisplayInfo.
 */
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// Creates view models from their underlying DTOs.
    /// </summary>
    public static class ViewModelFactory
    {
        /// <summary>
        /// A null dto is stored as it is; reading IdEmployee on that model then throws
        /// NullReferenceException.
        /// </summary>
        public static ExpenseViewModel Create(ExpenseDto dto) => new ExpenseViewModel { Expense = dto };
        /// <summary>
        /// ToList runs the Select at once, so each model is built when this is called. A null dtos
        /// argument makes Select throw ArgumentNullException.
        /// </summary>
        public static List<ExpenseViewModel> CreateMany(IEnumerable<ExpenseDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static ApproveEmployeesViewModel Create(EmployeeDto dto) => new ApproveEmployeesViewModel { Employee = dto };
        public static List<ApproveEmployeesViewModel> CreateMany(IEnumerable<EmployeeDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static ApproveEmployeesDataChangedViewModel Create(EmployeeDataChangedDto dto) => new ApproveEmployeesDataChangedViewModel { EmployeeDataChanged = dto };
        public static List<ApproveEmployeesDataChangedViewModel> CreateMany(IEnumerable<EmployeeDataChangedDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static MaterialRequestViewModel Create(MaterialRequestDto dto) => new MaterialRequestViewModel { MaterialRequest = dto };
        public static List<MaterialRequestViewModel> CreateMany(IEnumerable<MaterialRequestDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static PackageHoursViewModel Create(HourPackageResumeDto dto) => new PackageHoursViewModel { HourPackageResume = dto };
        public static List<PackageHoursViewModel> CreateMany(IEnumerable<HourPackageResumeDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        /// <summary>
        /// This is the only overload that unpacks its DTO, copying User and Role onto separate
        /// properties, so a null dto throws NullReferenceException here rather than later.
        /// </summary>
        public static UserListViewModel Create(UserWithRoleDto dto) => new UserListViewModel { User = dto.User, Role = dto.Role };
        public static List<UserListViewModel> CreateMany(IEnumerable<UserWithRoleDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static MovementsViewModel Create(MovementDto dto) => new MovementsViewModel { Movement = dto };
        public static List<MovementsViewModel> CreateMany(IEnumerable<MovementDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static AiScheduleListViewModel Create(AiScheduleDto dto) => new AiScheduleListViewModel { AiSchedule = dto };
        public static List<AiScheduleListViewModel> CreateMany(IEnumerable<AiScheduleDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static PackageHourAvailableViewModel Create(HourPackageDto dto) => new PackageHourAvailableViewModel { HourPackage = dto };
        public static List<PackageHourAvailableViewModel> CreateMany(IEnumerable<HourPackageDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static VacationViewModel Create(VacationDto dto) => new VacationViewModel { Vacation = dto };
        public static List<VacationViewModel> CreateMany(IEnumerable<VacationDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        /// <summary>
        /// Replaces the AbsenceWithReasonDto that AbsencesViewModel creates by default, so its
        /// proxies read the aggregate passed in.
        /// </summary>
        public static AbsencesViewModel Create(AbsenceWithReasonDto dto) => new AbsencesViewModel { AbsenceWithReason = dto };
        public static List<AbsencesViewModel> CreateMany(IEnumerable<AbsenceWithReasonDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        public static VacationResumeViewModel Create(VacationResumeDto dto) => new VacationResumeViewModel { VacationResume = dto };
        public static List<VacationResumeViewModel> CreateMany(IEnumerable<VacationResumeDto> dtos) => dtos.Select(dto => Create(dto)).ToList();

        /// <summary>
        /// The aggregate DTO goes into a property named Movement, the same name MovementsViewModel
        /// uses for a plain MovementDto.
        /// </summary>
        public static MovementAggregateViewModel Create(MovementAggregateDto dto) => new MovementAggregateViewModel { Movement = dto };
        public static List<MovementAggregateViewModel> CreateMany(IEnumerable<MovementAggregateDto> dtos) => dtos.Select(dto => Create(dto)).ToList();
    }
}
