/*
 * Bundles many lookup and reference lists into one object, one list per kind of record: degrees,
 * alert types, devices, departments, employees, schedules, reasons, users, zones and more. This
 * lets a single value carry every auxiliary table a caller may need. The class holds data only. It
 * has no logic, and nothing links one list to another.
 */
using System.Collections.Generic;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class AuxiliarTablesDto
{
    /// <summary>
    /// No list has an initializer, so each stays null until a caller assigns it, and code that
    /// reads one must handle null.
    /// </summary>
    public List<AcademicDegreeDto> AcademicDegrees { get; set; }
    public List<AlertsTypeDto> AlertsTypes { get; set; }
    public List<AlertsEmailTemplateDto> AlertsEmailTemplates { get; set; }
    public List<AptitudeExamDto> AptitudeExams { get; set; }
    public List<BreakDto> Breaks { get; set; }
    public List<BreakTypeDto> BreakTypes { get; set; }
    public List<CareerFunctionDto> CareerFunctions { get; set; }
    public List<CityDto> Cities { get; set; }
    public List<CloudServiceTypeDto> CloudServiceTypes { get; set; }
    public List<ContingentDto> Contingents { get; set; }
    public List<ContractDto> Contracts { get; set; }
    public List<CostCenterDto> CostCenters { get; set; }
    public List<CountryDto> Countries { get; set; }
    public List<DepartmentDto> Departments { get; set; }
    public List<DeviceDto> Devices { get; set; }
    public List<DeviceTypeBrandDto> DeviceTypeBrands { get; set; }
    public List<DeviceTypeModelDto> DeviceTypeModels { get; set; }
    public List<DocumentTypeDto> DocumentTypes { get; set; }
    /// <summary>
    /// Employees and Users sit next to the lookup lists here, so a filled instance can carry person
    /// records as well as codes.
    /// </summary>
    public List<EmployeeDto> Employees { get; set; }
    public List<EmployeeWorkCityDto> EmployeeWorkCities { get; set; }
    public List<ExpenseTypeDto> ExpenseTypes { get; set; }
    public List<FunctionDto> Functions { get; set; }
    public List<GroupDto> Groups { get; set; }
    public List<HolidayDto> Holidays { get; set; }
    public List<HourPackageReasonConfigurationDto> HourPackageReasonConfigurations { get; set; }
    public List<MaterialRequestOptionDto> MaterialRequestOptions { get; set; }
    public List<MovimentReasonDto> MovimentReasons { get; set; }
    public List<MovimentTypeDto> MovimentTypes { get; set; }
    public List<MovimentDirectionDto> MovimentDirections { get; set; }
    public List<NationalityDto> Nationalities { get; set; }
    public List<NewTypeDto> NewTypes { get; set; }
    public List<OperationalRequirementDto> OperationalRequirements { get; set; }
    public List<ProfileDto> Profiles { get; set; }
    /// <summary>
    /// Schedules breaks the alphabetical order of the other properties; order has no effect on
    /// behaviour.
    /// </summary>
    public List<ScheduleDto> Schedules { get; set; }
    public List<ReasonDto> Reasons { get; set; }
    public List<RoleDto> Roles { get; set; }
    public List<SalaryTypeDto> SalaryTypes { get; set; }
    public List<ScaleRuleDto> ScaleRules { get; set; }
    /// <summary>
    /// The property is named ScalesServices although its element type is ScaleServiceDto, and
    /// anything bound by property name must use ScalesServices as written.
    /// </summary>
    public List<ScaleServiceDto> ScalesServices { get; set; }
    public List<SectorDto> Sectors { get; set; }
    public List<SkillDto> Skills { get; set; }
    public List<TaskManagementDto> TaskManagements { get; set; }
    public List<TaskManagementProfileDto> TaskManagementProfiles { get; set; }
    public List<TaskManagementUnitDto> TaskManagementUnits { get; set; }
    public List<TypeExtraHourDto> TypeExtraHours { get; set; }
    public List<UserDto> Users { get; set; }
    public List<VacationTypeDto> VacationTypes { get; set; }
    public List<ZoneDto> Zones { get; set; }


}
