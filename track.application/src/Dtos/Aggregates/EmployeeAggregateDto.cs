/*
 * Bundles one employee's DTO with its department, city, profile, user and role. It also holds the
 * lookup lists for that user and the child collections edited alongside the employee. Most scalar
 * properties are read-only shortcuts into the wrapped DTOs. They work only after those DTOs are
 * assigned, except IdEmployees, which tolerates a missing Employee. The child collections start as
 * empty BindingLists, while the lookup lists start null.
 */
using System.Collections.Generic;
using track.domain.Entities;
using System.ComponentModel;
using track.application.Dtos.Helpers;
using System;

namespace track.application.Dtos.Aggregates;

public class EmployeeAggregateDto
{
    public EmployeeDto Employee {get; set;}
	public DepartmentDto Department {get; set;}
	public CityDto City {get;set;}
	public ProfileDto Profile {get;set;}
	public UserDto User {get; set;}
	public RoleDto Role {get;set;}

	/// <summary>
	/// These lookup lists have no initializer, so each stays null until a caller assigns it, unlike
	/// the child BindingLists further down.
	/// </summary>
	public List<DepartmentDto> UserDepartmentList {get; set;}
	public List<ReasonDto> UserReasonList {get; set;}
	public List<SectorDto> UserSectorList {get; set;}
	public List<ScaleServiceDto> UserScaleServiceList {get; set;}
	public List<DeviceDto> UserDeviceList {get; set;}
    /// <summary>
    /// The null-conditional read returns Guid.Empty when Employee is unset, so a freshly
    /// constructed aggregate reports Guid.Empty instead of throwing.
    /// </summary>
    public Guid IdEmployees {
        get { return Employee?.IdEmployees ?? Guid.Empty; }
    }

    /// <summary>
    /// This and the other Employee shortcuts below dereference Employee directly, so reading any of
    /// them while Employee is null throws NullReferenceException.
    /// </summary>
    public int Number 
    {
        get { return Employee.Number; }
    }
    public string Name
    {
        get { return Employee.Name; }
    }

    public string Initials 
    {
        get { return Employee.Initials; }
    }
    public string RhEmployeeNumber 
    {
        get { return Employee.RhEmployeeNumber; }
    }
    public string CompanyMobilePhoneDecrypt 
    {
        get { return Employee.CompanyMobilePhoneDecrypt; }
    }
    public string CompanyPhoneDecrypt 
    {
        get { return Employee.CompanyPhoneDecrypt; }
    }
    public string CompanyEmailDecrypt 
    {
        get { return Employee.CompanyEmailDecrypt; }
    }
    public string PhotoUrl 
    {
        get { return Employee.PhotoUrl; }
    }
    /// <summary>
    /// DepartmentName, CityName and ProfileName each read from a different wrapped DTO and throw if
    /// that particular DTO is null, even when Employee is set.
    /// </summary>
    public string DepartmentName
    {
        get { return Department.Name; }
    }
    public string CityName
    {
        get { return City.Name; }
    }
    public string ProfileName
    {
        get { return Profile.Name; }
    }

	/// <summary>
	/// Both flags default to false, so an aggregate is treated as neither the caller's own employee
	/// nor new unless someone sets them.
	/// </summary>
	public bool EmployeeMine {get; set;} = false;
	public bool IsNew {get; set;} = false;
    /// <summary>
    /// Starting with a fresh settings object lets callers read or fill parameters without first
    /// checking for null.
    /// </summary>
    public EmployeeParameterSettings EmployeeParameters {get; set;} = new EmployeeParameterSettings();
	
	//employee childs
	public BindingList<EmployeeContractDto> EmployeeContractList {get;set;} = new BindingList<EmployeeContractDto>();
	/// <summary>
	/// Each child collection starts as an empty BindingList, so it is not null on construction.
	/// Adding, removing or resetting items raises ListChanged for bound controls. Swapping in a
	/// whole new list through the setter raises nothing, because these are plain auto-properties.
	/// </summary>
	public BindingList<EmployeeContingentDto> EmployeeContingentList {get;set;} = new BindingList<EmployeeContingentDto>();
	public BindingList<EmployeeContingentValueDto> EmployeeContingentValueList {get;set;} = new BindingList<EmployeeContingentValueDto>();
	public BindingList<EmployeeTypeExtraHourDto> EmployeeTypeExtraHourList {get;set;} = new BindingList<EmployeeTypeExtraHourDto>();
    public BindingList<EmployeeWorkCityDto> EmployeeWorkCityList {get;set;} = new BindingList<EmployeeWorkCityDto>();
	public BindingList<EmployeeSuperiorDto> EmployeeSuperiorList {get;set;} = new BindingList<EmployeeSuperiorDto>();
	public BindingList<VacationResumeDto> VacationResumeList {get;set;} = new BindingList<VacationResumeDto>();
	public BindingList<EmployeeNotAllowVacationDto> EmployeeNotAllowVacationList {get;set;} = new BindingList<EmployeeNotAllowVacationDto>();
	public BindingList<EmployeeProfileDto> EmployeeProfileList {get;set;} = new BindingList<EmployeeProfileDto>();
	public BindingList<EmployeeScaleServiceDto> EmployeeScaleServiceList {get;set;} = new BindingList<EmployeeScaleServiceDto>();
	public BindingList<HourPackageDto> HourPackageList {get;set;} = new BindingList<HourPackageDto>();
	public BindingList<HourPackageManualAdjustmentDto> HourPackageManualAdjustmentList {get;set;} = new BindingList<HourPackageManualAdjustmentDto>();
	public BindingList<EmployeeAutomaticInOutDto> EmployeeAutomaticInOutList {get;set;} = new BindingList<EmployeeAutomaticInOutDto>();
	public BindingList<EmployeeWorkRegimeDto> EmployeeWorkRegimeList {get;set; } = new BindingList<EmployeeWorkRegimeDto>();
	public BindingList<EmployeeZoneDto> EmployeeZoneList {get;set;} = new BindingList<EmployeeZoneDto>();
	public BindingList<EmployeeTaskManagementDto> EmployeeTaskManagementList {get;set;} = new BindingList<EmployeeTaskManagementDto>();
	public BindingList<EmployeeDocumentTypeDto> EmployeeDocumentTypeList {get;set;} = new BindingList<EmployeeDocumentTypeDto>();
	public BindingList<EmployeeSalaryDto> EmployeeSalaryList {get;set;} = new BindingList<EmployeeSalaryDto>();
	public BindingList<DocumentDto> DocumentList {get;set;} = new BindingList<DocumentDto>();
	public BindingList<AptitudeExamEmployeeDto> AptitudeExamEmployeeList {get;set;} = new BindingList<AptitudeExamEmployeeDto>();
	public BindingList<EmployeeCareerFunctionDto> EmployeeCareerFunctionList {get;set;} = new BindingList<EmployeeCareerFunctionDto>();
	public BindingList<EmployeeOperationalSkillDto> EmployeeOperationalSkillList {get;set;} = new BindingList<EmployeeOperationalSkillDto>();
	public BindingList<EmployeeSkillDto> EmployeeSkillList {get;set;} = new BindingList<EmployeeSkillDto>();
	public BindingList<TrainingDto> TrainingList {get;set;} = new BindingList<TrainingDto>();
	public BindingList<RfidCardDto> RfidCardList {get;set;} = new BindingList<RfidCardDto>();
	public BindingList<EmployeeQRCodeDto> EmployeeQRCodeList {get;set;} = new BindingList<EmployeeQRCodeDto>();
	public BindingList<PlateDto> PlateList {get;set;} = new BindingList<PlateDto>();
	public BindingList<TagDto> TagList {get;set;} = new BindingList<TagDto>();
	public BindingList<GroupDto> GroupList {get;set;} = new BindingList<GroupDto>();
    public BindingList<AiEmployeeAllowedScheduleDto> AiEmployeeAllowedScheduleList {get;set;} = new BindingList<AiEmployeeAllowedScheduleDto>();
    public BindingList<AiEmployeeParameterDto> AiEmployeeParameterList {get;set;} = new BindingList<AiEmployeeParameterDto>();

}
